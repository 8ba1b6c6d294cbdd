/*
 * Logs a flanker task as a buffered start line with parameters, one line per trial and an end
 * line. Each line is led by its event name, which matches a key of the column mapping. Only Start
 * and End rows take an Epoch.Time timestamp, and trial timings come from the caller.
 */
using RALNOFEN.IO.Logging;
using Study;
using RALNOFEN.Utility;
using LightJson;

public class FlankerTrialLog : Logger
{
    public override string Name => "Flanker";

    public FlankerTrialLog()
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
        // There are eleven columns with Event first, and LogFlankerTrial must push its values in
        // exactly this order.
        headers.Add("Trial", new JsonArray
        {
            "Event",
            "Stage",
            "Trial",
            "ProblemType",
            "Target",
            "Response",
            "IsCorrect",
            "IsSwitchTrial",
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

    public void LogFlankerTrialStart(JsonObject parameters)
    {
        PushLineBuffered("Start", Epoch.Time, JsonValueToString(parameters));
    }

    public void LogFlankerTrialEnd()
    {
        PushLine("End", Epoch.Time);
    }

    public void LogFlankerTrial(string stage, int trial, string problemType, string target, string response, bool isCorrect, bool isSwitchTrial, double presentationTime, double responseTime, double reactionTime)
    {
        // Values are written as given, since the value mapping is empty. An added column needs its
        // value inserted at the same position.
        PushLine("Trial", stage, trial, problemType, target, response, isCorrect, isSwitchTrial, presentationTime, responseTime, reactionTime);
    }
}
