/*
 * Records each A/B trial as one row through the base Logger. Each row holds fourteen values, in
 * the same order as the "default" column list. The constructor keeps the task name, a serialized
 * copy of the assessment and the script context. ConstructAdditionalHeaders writes these into the
 * headers together with the task type and the active visual calibration values. The user, study,
 * battery and run values passed to the base are read when the log is constructed.
 */
using System;
using UnityEngine;
using LightJson;

using RALNOFEN.IO;
using RALNOFEN.IO.Logging;
using Stimuli.PL;

namespace PL {
	public class ABTaskLog : Logger {

		private readonly JsonObject assessment;
		private readonly JsonObject scriptContext;

		override public string Name { get; }

		public ABTaskLog(string name, Stimuli.PL.PLAssessmentInfo assessment, JsonObject scriptContext) : base(ApplicationData.Name, ApplicationData.Version,
			RALNOFEN.Users.PlayerData.LoggingName, Study.RALNOFENScience.Organization, Study.RALNOFENScience.Study,
			SettingsMenu.BatteryNumber, new int[] { SettingsMenu.RunNumber }, Study.RALNOFENScience.PushLogs, "|") {
			this.Name = name;
			// Serialized here, so the header stores JSON rather than the assessment object itself.
			this.assessment = assessment.Serialize();
			this.scriptContext = scriptContext;
		}

		protected override JsonObject ConstructColumnMapping() {
			JsonObject mapping = new JsonObject();

			// This column order must match the value array in LogABTrial, fourteen names for
			// fourteen values, so adding a field means editing both places.
			mapping.Add("default", new JsonArray {
				"Trial", "Target", "Response", "Correct", "SpatialFrequency", "Contrast", "Noise", "Dither", "Phase", "FixationTime", "PresentationTime", "ResponseTime", "FeedbackTime", "Parameters"
			});
			return mapping;
		}
		protected override JsonObject ConstructValueMapping() {
			JsonObject mapping = new JsonObject();
			return mapping;
		}

		protected override JsonObject ConstructAdditionalHeaders() {
			var headers = new JsonObject();
			headers.Add("TaskType", Stimuli.PL.PLTaskType.ABTask.ToPresentationName());
			headers.Add("Assessment", assessment);
			headers.Add("ScriptContext", scriptContext);
			// Distance and DPI come from two separate GetActiveValues calls, using Item1 and Item2
			// respectively.
			headers.Add("Distance", VisualCalibration.GetActiveValues().Item1);
			headers.Add("DPI", VisualCalibration.GetActiveValues().Item2);
			return headers;
		}

		public void LogABTrial(int trial, int target, int responsePosition, bool responseCorrect, double spatialFrequency, double contrast, double noise, double dither, double phase, double fixationTime, double presentationTime, double responseTime, double feedbackTime, JsonObject parameters) {
			// The per-trial parameters object goes into the final Parameters column as a single
			// JSON string.
			this.PushLine(new IConvertible[] {
				trial, target, responsePosition, responseCorrect, spatialFrequency, contrast, noise, dither, phase, fixationTime, presentationTime, responseTime, feedbackTime, JsonValueToString(parameters)
			});
		}
	}
}
