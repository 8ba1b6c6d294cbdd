/*
 * Logs open-interval trials as eight-value rows, ordered like the "default" column list. The
 * serialized stage info, the script context and the task type are stored once, as headers. Each
 * trial's own parameters object goes into the last column as a JSON string.
 */
using System;
using LightJson;

using RALNOFEN.IO.Logging;

namespace Pod {
	public class PodOpenIntervalTaskLog : Logger {

		override public string Name { get { return "PodOpenIntervalTask"; } }

		private readonly JsonObject parameters;
		private readonly JsonObject scriptContext;

		public PodOpenIntervalTaskLog(Stimuli.Pod.PodOpenIntervalStageInfo stageInfo, JsonObject scriptContext) : base(ApplicationData.Name, ApplicationData.Version,
			RALNOFEN.Users.PlayerData.LoggingName, Study.RALNOFENScience.Organization, Study.RALNOFENScience.Study,
			SettingsMenu.BatteryNumber, new int[] { SettingsMenu.RunNumber }, Study.RALNOFENScience.PushLogs, "|")
		{
			parameters = stageInfo.Serialize();
			this.scriptContext = scriptContext;
		}

		protected override JsonObject ConstructColumnMapping() {
			JsonObject mapping = new JsonObject();

			// Correct, Responsed and StimulusPresented must stay in the same order as the three
			// bool arguments of LogOpenIntervalTrial. All three are bool, so swapping two names
			// would mislabel data without any error.
			mapping.Add("default", new JsonArray {
				"Trial", "Correct", "Responsed", "StimulusPresented", "TrialStartTime", "PresentationTime", "ResponseTime", "Parameters"
			});
			return mapping;
		}
		protected override JsonObject ConstructValueMapping() {
			JsonObject mapping = new JsonObject();
			return mapping;
		}

		protected override JsonObject ConstructAdditionalHeaders() {
			var headers = new JsonObject();
			headers.Add("TaskType", TaskType.OpenInterval.ToPresentationName());
			headers.Add("Parameters", parameters);
			headers.Add("ScriptContext", scriptContext);
			return headers;
		}

		/// <summary>
		/// The local parameters argument shadows the stage field, so only this argument reaches the
		/// row.
		/// </summary>
		public void LogOpenIntervalTrial(int trial, bool correct, bool responsed, bool stimulusPresented, double trialStartTime, double presentationTime, double responseTime, JsonObject parameters) {
			this.PushLine(new IConvertible[] {
				trial, correct, responsed, stimulusPresented, trialStartTime, presentationTime, responseTime, JsonValueToString(parameters)
			});
		}

	}

}
