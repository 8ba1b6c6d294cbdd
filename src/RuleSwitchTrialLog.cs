/*
 * Logs a rule-switch session as a sequence of event rows. The first value of each row names the
 * event and matches one of three column lists: Start, Trial or End. Start carries a timestamp and
 * the session parameters as JSON. Each Trial row carries the stimulus, response and timing fields,
 * and End carries only a timestamp. This class adds no headers of its own, so context enters the
 * log only through the Start row.
 */
using System;
using LightJson;

using RALNOFEN.IO.Logging;

public class RuleSwitchTrialLog : Logger {

	override public string Name { get { return "RuleSwitchTrial"; } }

	public RuleSwitchTrialLog() : base(ApplicationData.Name, ApplicationData.Version,
		RALNOFEN.Users.PlayerData.LoggingName, Study.RALNOFENScience.Organization, Study.RALNOFENScience.Study,
		SettingsMenu.BatteryNumber, new int[] { SettingsMenu.RunNumber }, Study.RALNOFENScience.PushLogs, "|") { }

	protected override JsonObject ConstructColumnMapping() {
		JsonObject mapping = new JsonObject();

		// Each key must equal the literal first value pushed for that event, and each list must be
		// as long as that event's row; Trial, for example, has fourteen names for fourteen values.
		mapping.Add("Start", new JsonArray {
			"Event", "t", "Parameters"
		});
		mapping.Add("End", new JsonArray {
			"Event", "t"
		});
		mapping.Add("Trial", new JsonArray {
			"Event", "Stage", "Trial", "ProblemType",
			"TargetColor", "TargetShape", "IsCongruent",
			"ResponseColor", "ResponseShape", "IsCorrect",
			"IsSwitchTrial", "PresentationTime", "ResponseTime",
			"ReactionTime"
		});		
		return mapping;
	}
	protected override JsonObject ConstructValueMapping() {
		JsonObject mapping = new JsonObject();
		return mapping;
	}

	public void RuleSwitchTrialStart(JsonObject parameters) {
		// Start goes through PushLineBuffered, while the End and Trial rows use PushLine.
		this.PushLineBuffered(new IConvertible[] {
			"Start", RALNOFEN.Utility.Epoch.Time, JsonValueToString(parameters)
		});
	}

	public void RuleSwitchTrialEnd() {
		this.PushLine(new IConvertible[] {
			"End", RALNOFEN.Utility.Epoch.Time
		});
	}

	public void LogRuleSwitchTrial(
		string stage,
		int trial,
		string problemType,
		string targetColor,
		string targetShape,
		bool isCongruent,
		string responseColor,
		string responseShape,
		bool isCorrect,
		bool isSwitchTrial,
		double presentationTime,
		double responseTime,
		double reactionTime
		) {
		this.PushLine(new IConvertible[]{
			"Trial", stage, trial, problemType,
			targetColor, targetShape, isCongruent,
			responseColor, responseShape, isCorrect,
			isSwitchTrial, presentationTime, responseTime,
			reactionTime
		});
	}

}
