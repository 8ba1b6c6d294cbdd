/*
 * Logs custom-selection trials as four-value rows: trial number, submission time, response and a
 * per-trial JSON string. The stage info is serialized at construction. It is written into the
 * headers with the script context and task type, not into every row.
 */
using System;
using LightJson;

using RALNOFEN.IO.Logging;

namespace Pod {
	public class PodCustomSelectionTaskLog : Logger {

		override public string Name { get { return "PodCustomSelectionTask"; } }

		private readonly JsonObject parameters;
		private readonly JsonObject scriptContext;

		public PodCustomSelectionTaskLog(Stimuli.Pod.PodCustomSelectionStageInfo stageInfo, JsonObject scriptContext) : base(ApplicationData.Name, ApplicationData.Version,
			RALNOFEN.Users.PlayerData.LoggingName, Study.RALNOFENScience.Organization, Study.RALNOFENScience.Study,
			SettingsMenu.BatteryNumber, new int[] { SettingsMenu.RunNumber }, Study.RALNOFENScience.PushLogs, "|")
		{
			parameters = stageInfo.Serialize();
			this.scriptContext = scriptContext;
		}

		protected override JsonObject ConstructColumnMapping() {
			JsonObject mapping = new JsonObject();
			// Four names, in the same order as the four values pushed by LogCustomSelectionTrial.
			mapping.Add("default", new JsonArray {
				"Trial", "SubmissionTime", "Response", "Parameters"
			});
			return mapping;
		}
		protected override JsonObject ConstructValueMapping() {
			JsonObject mapping = new JsonObject();
			return mapping;
		}

		protected override JsonObject ConstructAdditionalHeaders() {
			var headers = new JsonObject();
			headers.Add("TaskType", TaskType.CustomSelection.ToPresentationName());
			headers.Add("Parameters", parameters);
			headers.Add("ScriptContext", scriptContext);
			return headers;
		}

		/// <summary>
		/// The parameters argument shadows the field of the same name. Each row therefore carries
		/// the per-trial object passed in, while the stage-level field only reaches the headers.
		/// </summary>
		public void LogCustomSelectionTrial(int trial, double submissionTime, int response, JsonObject parameters) {
			this.PushLine(new IConvertible[] {
				trial, submissionTime, response, JsonValueToString(parameters)
			});
		}
	}

}
