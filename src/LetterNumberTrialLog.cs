/*
 * Logs a letter-number span task as a buffered start line with parameters, one line per trial and
 * an end line. Each line is led by its event name, which is a key of the column mapping. Trial
 * rows store the stage as an int, and the value mapping publishes the Stage enum so that number
 * can be read back. All timing fields of a trial come from the caller, and only Start and End rows
 * take Epoch.Time.
 */
using RALNOFEN.IO.Logging;
using Study;
using RALNOFEN.Utility;
using LightJson;

public class LetterNumberTrialLog : Logger
{
    public override string Name => "LetterNumberSpanTrial";

    public LetterNumberTrialLog()
        : base(ApplicationData.Name, ApplicationData.Version, RALNOFEN.Users.PlayerData.LoggingName, RALNOFENScience.Organization, RALNOFENScience.Study, SettingsMenu.BatteryNumber, new int[] { SettingsMenu.RunNumber }, RALNOFENScience.PushLogs)
    {
    }

    protected override JsonObject ConstructColumnMapping()
    {
        var headers = new JsonObject();
        headers.Add("Start", new JsonArray
        {
            "Event",
            "t",
            "Parameters"
        });
        headers.Add("End", new JsonArray
        {
            "Event",
            "t"
        });
        headers.Add("Trial", new JsonArray
        {
            "Event",
            "Stage",
            "Trial",
            "Sequence",
            "LetterInput",
            "NumberInput",
            "IsCorrect",
            "PresentationStartTime",
            "PresentationEndTime",
            "LetterStartTime",
            "LetterEndTime",
            "NumberStartTime",
            "NumberEndTime",
            "ResponseTime",
            "KeysPressed",
        });
        return headers;
    }

    protected override JsonObject ConstructValueMapping()
    {
        var headers = new JsonObject();
        // The stage is written as its enum's int value, and this mapping lets readers turn the stored
        // value back into a stage name.
        headers.Add("Stage", EnumUtility.ToJsonObject<LetterNumberSpanEngine.Stage>());
        return headers;
    }

    public void LogStart(JsonObject parameters)
    {
        PushLineBuffered("Start", Epoch.Time, JsonValueToString(parameters));
    }

    public void LogEnd()
    {
        PushLine("End", Epoch.Time);
    }

    public void LogLetterNumberSpanTrial(LetterNumberSpanEngine.Stage stage, int trialNum, string sequence,
        string letterInput, string numberInput, bool isCorrect, double presentationTimeStart, double presentationTimeEnd, 
        double letterStartTime, double letterEndTime, double numberStartTime, double numberEndTime, double responseTime, JsonArray keysPressed)
    {
        // The int cast must stay in step with the "Stage" value mapping. The fifteen values match
        // the fifteen "Trial" columns by position, ending with keysPressed rendered as one string
        // field.
        PushLine("Trial", (int)stage, trialNum, sequence, letterInput, numberInput, isCorrect, presentationTimeStart,
            presentationTimeEnd, letterStartTime, letterEndTime, numberStartTime, numberEndTime, responseTime, JsonValueToString(keysPressed));
    }
}
