/*
 * Logs yes/no trials as seven-value rows, in the same column order as PodYesNoTaskLog. It takes
 * its log name from the caller and puts a serialized assessment and the script context in the
 * headers. The user, study, battery and run values are read when the log is constructed.
 */
using System;
using LightJson;

using RALNOFEN.IO.Logging;

public class YesNoTaskLog : Logger {

	private readonly JsonObject assessment;
	private readonly JsonObject scriptContext;

	/// <summary>
	/// This get-only auto property is assigned once in the constructor, so each instance keeps the
	/// name it was built with.
	/// </summary>
	override public string Name { get; }

	public YesNoTaskLog(string name, Stimuli.AssessmentInfo assessment, JsonObject scriptContext) : base(ApplicationData.Name, ApplicationData.Version,
		RALNOFEN.Users.PlayerData.LoggingName, Study.RALNOFENScience.Organization, Study.RALNOFENScience.Study,
		SettingsMenu.BatteryNumber, new int[] { SettingsMenu.RunNumber }, Study.RALNOFENScience.PushLogs, "|") {
		this.Name = name;
		this.assessment = assessment.Serialize();
		this.scriptContext = scriptContext;
	}

	protected override JsonObject ConstructColumnMapping() {
		JsonObject mapping = new JsonObject();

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
		headers.Add("Assessment", assessment);
		headers.Add("ScriptContext", scriptContext);
		return headers;
	}

	public void LogYesNoTrial(int trial, int response, bool catchTrial, double presentationTime, double responseWindowStartTime, double responseTime, JsonObject parameters) {
		// Each per-trial parameters object becomes a JSON string in the final Parameters column.
		this.PushLine(new IConvertible[] {
			trial, response, catchTrial, presentationTime, responseWindowStartTime, responseTime, JsonValueToString(parameters)
		});
	}

}
