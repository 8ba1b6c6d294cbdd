/*
 * Fills every static setting the log headers draw on (application, player, organization, study,
 * battery and run) before any log object is built. It then drives three task logs: a Flanker run
 * with a start row, two trials and an end row, one CRM grid trial and one Corsi block trial.
 * Finally it prints the path and full text of each file found in the log folder.
 */
using System;
using System.IO;
using Cognitive.CorsiBlocks;
using LightJson;
using RALNOFEN.IO.Logging;
using RALNOFEN.Users;
using Stimuli;
using Stimuli.SpatialRelease;
using Study;

// Sets the study settings as the game does, logs a few rows through three task logs, then prints
// each file that was written and what it holds.
ApplicationData.Name = "TrainingGame";
ApplicationData.Version = "1.0";
PlayerData.LoggingName = "participant01";
RALNOFENScience.Organization = "ExampleLab";
RALNOFENScience.Study = "Pilot";
SettingsMenu.BatteryNumber = 1;
SettingsMenu.RunNumber = 2;
// The folder is named by the start time to the second, so runs started in different seconds get
// separate folders; the Logger creates it when a log pushes its first line.
Logger.LogDirectory = Path.Combine(Path.GetTempPath(), "TaskLogsExample", DateTime.Now.ToString("yyyyMMdd-HHmmss"));

var flanker = new FlankerTrialLog();
flanker.LogFlankerTrialStart(new JsonObject { { "Trials", 2 } });
flanker.LogFlankerTrial("Main", 1, "Congruent", "Left", "Left", true, false, 1000.5, 1450.25, 449.75);
flanker.LogFlankerTrial("Main", 2, "Incongruent", "Right", "Left", false, true, 2000.5, 2600, 599.5);
flanker.LogFlankerTrialEnd();

var target = new SpatialReleaseTrackInfo { color = SelectionColor.Blue, number = SelectionNumber.Four, language = TalkerLanguage.English };
var masker = new SpatialReleaseTrackInfo { color = SelectionColor.Red, number = SelectionNumber.Two, language = TalkerLanguage.English };
new CRMGridTaskLog("CRMGrid", new AssessmentInfo("CRM Threshold"), new JsonObject { { "Script", "Demo" } })
    .LogCRMGridTrial(1, target, masker, masker, SelectionColor.Blue, SelectionNumber.Four, true, 500, 1800.5, new JsonObject { { "TMR", -6 } }, new JsonObject());

new CorsiBlockLog().LogCorsiBlockTrial(CorsiTask.Forward, CorsiStage.Practice, 1, "3-7-1", "3-7-1", true, 0, 100, 2100, 3500.5);

foreach (string path in Directory.GetFiles(Logger.LogDirectory))
{
    Console.WriteLine(path);
    Console.WriteLine(File.ReadAllText(path));
}
