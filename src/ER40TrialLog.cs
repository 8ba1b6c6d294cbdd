/*
 * Logs an ER40 task as a buffered start line with parameters, one line per trial and an end line.
 * Each line is led by its event name, which matches a key of the column mapping. Start and End
 * rows carry an Epoch.Time timestamp, while Trial rows carry only the timing values passed by the
 * caller.
 */
using RALNOFEN.IO.Logging;
using Study;
using RALNOFEN.Utility;
using LightJson;

public class ER40TrialLog : Logger
{
    public override string Name => "ER40";

    public ER40TrialLog()
        : base(ApplicationData.Name, ApplicationData.Version, RALNOFEN.Users.PlayerData.LoggingName, RALNOFENScience.Organization, RALNOFENScience.Study, SettingsMenu.BatteryNumber, new int[] { SettingsMenu.RunNumber }, RALNOFENScience.PushLogs)
    {
    }

    protected override JsonObject ConstructColumnMapping()
    {
        var headers = new JsonObject();
        headers.Add("Start", new JsonArray
        {
            "Event", "Time", "parameters"
        });
        headers.Add("End", new JsonArray
        {
            "Event",
            "Time",
        });
        headers.Add("Trial", new JsonArray
        {
            "Event",
            "Stage",
            "Trial",
            "Target",
            "Response",
            "IsCorrect",
            "PresentationTime",
            "ResponseTime",
            "ReactionTime"
        });
        return headers;
    }

    protected override JsonObject ConstructValueMapping()
    {
        return new JsonObject();
    }

    public void LogER40TrialStart(JsonObject parameters)
    {
        PushLineBuffered("Start", Epoch.Time, JsonValueToString(parameters));
    }

    public void LogER40TrialEnd()
    {
        PushLine("End", Epoch.Time);
    }

    public void LogER40Trial(string stage, int trial, string target, string response, bool isCorrect, double presentationTime, double responseTime, double reactionTime)
    {
        // The nine values follow the nine "Trial" columns by position. Stage is stored as the
        // given string, so no value mapping is needed.
        PushLine("Trial", stage, trial, target, response, isCorrect, presentationTime, responseTime, reactionTime);
    }
}
