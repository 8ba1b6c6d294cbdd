/*
 * Logs yes/no trials from a Pod stage as seven-value rows. The stage info is serialized once at
 * construction and sent as headers, together with the script context and task type. The columns
 * match YesNoTaskLog, which differs in taking its name from the caller and putting an assessment
 * in the headers instead of stage parameters.
 */
using System;
using LightJson;

using RALNOFEN.IO.Logging;

namespace Pod {
	public class PodYesNoTaskLog : Logger {

		override public string Name { get { return "PodYesNoTask"; } }

		private readonly JsonObject parameters;
		private readonly JsonObject scriptContext;

		public PodYesNoTaskLog(Stimuli.Pod.PodYesNoStageInfo stageInfo, JsonObject scriptContext) : base(ApplicationData.Name, ApplicationData.Version,
			RALNOFEN.Users.PlayerData.LoggingName, Study.RALNOFENScience.Organization, Study.RALNOFENScience.Study,
			SettingsMenu.BatteryNumber, new int[] { SettingsMenu.RunNumber }, Study.RALNOFENScience.PushLogs, "|") {
			this.parameters = stageInfo.Serialize();
			this.scriptContext = scriptContext;
		}

		protected override JsonObject ConstructColumnMapping() {
			JsonObject mapping = new JsonObject();

			// The catchTrial argument fills the IsCatch column, and this order must follow the
			// value array in LogYesNoTrial.
			mapping.Add("default", new JsonArray {
				"Trial", "Response", "IsCatch", "PresentationTime", "ResponseWindowStartTime", "ResponseTime", "Parameters"
			});
			return mapping;
		}
		protected override JsonObject ConstructValueMapping() {
			JsonObject mapping = new JsonObject();
			return mapping;
		}

		protected override JsonObject ConstructAdditionalHeaders() {
			var headers = new JsonObject();
			headers.Add("TaskType", TaskType.YesNo.ToPresentationName());
			headers.Add("Parameters", parameters);
			headers.Add("ScriptContext", scriptContext);
			return headers;
		}

		/// <summary>
		/// The parameters argument shadows the field, so rows carry the per-trial object rather
		/// than the stage info.
		/// </summary>
		public void LogYesNoTrial(int trial, int response, bool catchTrial, double presentationTime, double responseWindowStartTime, double responseTime, JsonObject parameters) {
			this.PushLine(new IConvertible[] {
				trial, response, catchTrial, presentationTime, responseWindowStartTime, responseTime, JsonValueToString(parameters)
			});
		}
	}

}
