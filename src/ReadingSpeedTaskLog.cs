/*
 * Logs a reading-speed task as a buffered start line with parameters, one Trial line per LogTrial
 * call holding the given words, and an end line. Each line is led by its event name, which is a
 * key of the column mapping. Every line takes its time from Epoch.Time at the moment of the call.
 */
using RALNOFEN.IO.Logging;
using Study;
using RALNOFEN.Utility;
using LightJson;

public class ReadingSpeedTaskLog : Logger
{
    public override string Name => "ReadingSpeedTaskEvents";

    public ReadingSpeedTaskLog()
        : base(ApplicationData.Name, ApplicationData.Version, RALNOFEN.Users.PlayerData.LoggingName, RALNOFENScience.Organization, RALNOFENScience.Study, SettingsMenu.BatteryNumber, new int[] { SettingsMenu.RunNumber }, RALNOFENScience.PushLogs)
    {
    }

    protected override JsonObject ConstructColumnMapping()
    {
        var columns = new JsonObject();
        columns.Add("Start", new JsonArray
        {
            "Event",
            "t",
            "Parameters"
        });
        columns.Add("End", new JsonArray
        {
            "Event",
            "t"
        });
        columns.Add("Trial", new JsonArray
        {
            "Event",
            "t",
            "Words"
        });
        return columns;
    }

    protected override JsonObject ConstructValueMapping()
    {
        return new JsonObject();
    }

    public void LogStart(JsonObject parameters)
    {
        PushLineBuffered("Start", Epoch.Time, JsonValueToString(parameters));
    }

    public void LogEnd()
    {
        PushLine("End", Epoch.Time);
    }

    public void LogTrial(string words)
    {
        // The words string goes in as given into the third column, after the timestamp.
        PushLine("Trial", Epoch.Time, words);
    }
}
