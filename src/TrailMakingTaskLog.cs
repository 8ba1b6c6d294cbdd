/*
 * Records a trail-making attempt as a stream of timestamped event rows. Start carries the
 * parameters and circle layout as JSON; Down, Drag and Up carry integer x and y; EnterCircle and
 * ExitCircle add the circle label. End, ErrorHelp, TimeUp, TooManyErrors and Restart carry only a
 * timestamp. The first value of each row is the event name and matches a key in
 * ConstructColumnMapping, which gives that event its own column list. Each timestamp is read from
 * Epoch.Time when the logging method is called.
 */
using System;
using LightJson;

using RALNOFEN.IO.Logging;
using RALNOFEN.Utility;

public class TrailMakingTaskLog : Logger {

	override public string Name { get { return "TrailMakingTaskEvents"; } }

	public TrailMakingTaskLog() : base(ApplicationData.Name, ApplicationData.Version,
		RALNOFEN.Users.PlayerData.LoggingName, Study.RALNOFENScience.Organization, Study.RALNOFENScience.Study,
		SettingsMenu.BatteryNumber, new int[] { SettingsMenu.RunNumber }, Study.RALNOFENScience.PushLogs, "|") { }

	protected override JsonObject ConstructColumnMapping() {
		JsonObject mapping = new JsonObject();

		// Every row's length must match its key's list here; Drag, for example, pushes five values
		// (name, time, x, y, pressure) for its five columns.
		mapping.Add("Start", new JsonArray {
			"Event", "t", "Parameters", "CircleInfo"
		});
		mapping.Add("End", new JsonArray {
			"Event", "t"
		});
		mapping.Add("Down", new JsonArray {
			"Event", "t", "x", "y"
		});
		mapping.Add("Drag", new JsonArray {
			"Event", "t", "x", "y", "p"
		});
		mapping.Add("Up", new JsonArray {
			"Event", "t", "x", "y"
		});
		mapping.Add("EnterCircle", new JsonArray {
			"Event", "t", "label", "x", "y", "correct"
		});
		mapping.Add("ExitCircle", new JsonArray {
			"Event", "t", "label", "x", "y"
		});
		mapping.Add("ErrorHelp", new JsonArray {
			"Event", "t"
		});
		mapping.Add("TimeUp", new JsonArray {
			"Event", "t"
		});
		mapping.Add("TooManyErrors", new JsonArray {
			"Event", "t"
		});
		mapping.Add("Restart", new JsonArray {
			"Event", "t"
		});
		return mapping;
	}
	protected override JsonObject ConstructValueMapping() {
		JsonObject mapping = new JsonObject();
		return mapping;
	}

	public void LogStart(JsonObject parameters, JsonObject circleInfo) {
		// Start, Down, Drag, EnterCircle and ExitCircle go through PushLineBuffered, while Up and
		// the single-timestamp events use PushLine.
		this.PushLineBuffered(new IConvertible[] {
			"Start", Epoch.Time, JsonValueToString(parameters), JsonValueToString(circleInfo)
		});
	}

	public void LogEnd() {
		this.PushLine(new IConvertible[] {
			"End", Epoch.Time
		});
	}
	public void LogDown(int x, int y) {
		this.PushLineBuffered(new IConvertible[] {
			"Down", Epoch.Time, x, y
		});
	}
	public void LogDrag(int x, int y, double pressure) {
		this.PushLineBuffered(new IConvertible[] {
			"Drag", Epoch.Time, x, y, pressure
		});
	}
	public void LogUp(int x, int y) {
		this.PushLine(new IConvertible[] {
			"Up", Epoch.Time, x, y
		});
	}
	public void LogEnterCircle(string label, int x, int y, bool correct) {
		// The bool is written as 1 or 0, not as true or false.
		this.PushLineBuffered(new IConvertible[] {
			"EnterCircle", Epoch.Time, label, x, y, correct ? 1 : 0
		});
	}
	public void LogExitCircle(string label, int x, int y) {
		this.PushLineBuffered(new IConvertible[] {
			"ExitCircle", Epoch.Time, label, x, y
		});
	}
	public void LogErrorHelp() {
		this.PushLine(new IConvertible[] {
			"ErrorHelp", Epoch.Time
		});
	}
	public void LogTimeUp() {
		this.PushLine(new IConvertible[] {
			"TimeUp", Epoch.Time
		});
	}
	public void LogTooManyErrors() {
		this.PushLine(new IConvertible[] {
			"TooManyErrors", Epoch.Time
		});
	}
	public void LogRestart() {
		this.PushLine(new IConvertible[] {
			"Restart", Epoch.Time
		});
	}

}
