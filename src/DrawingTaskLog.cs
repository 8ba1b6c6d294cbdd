/*
 * Logs the event stream of a drawing task: a start line with parameters, pen down, drag and up
 * points, clears, submits and an end line. Each event name is the first value of its line and also
 * a key of the column mapping, whose column list gives the order of the remaining values. Start,
 * Down and Drag lines go through PushLineBuffered, while End, Up, Clear and Submit use PushLine.
 */
using RALNOFEN.IO.Logging;
using Study;
using RALNOFEN.Utility;
using LightJson;

public class DrawingTaskLog : Logger
{
    public override string Name => "DrawingTaskEvents";

    public DrawingTaskLog()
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
        columns.Add("Down", new JsonArray
        {
            "Event",
            "t",
            "x",
            "y"
        });
        // Drag is the only event with a fifth column, p, which receives the pressure passed to
        // LogDrag.
        columns.Add("Drag", new JsonArray
        {
            "Event",
            "t",
            "x",
            "y",
            "p"
        });
        columns.Add("Up", new JsonArray
        {
            "Event",
            "t",
            "x",
            "y"
        });
        columns.Add("Clear", new JsonArray
        {
            "Event",
            "t"
        });
        columns.Add("Submit", new JsonArray
        {
            "Event",
            "t"
        });
        return columns;
    }

    protected override JsonObject ConstructValueMapping()
    {
        return new JsonObject();
    }

    public void LogStart(JsonObject parameters)
    {
        // Parameters are rendered to one string field so the Start row keeps its three columns.
        PushLineBuffered("Start", Epoch.Time, JsonValueToString(parameters));
    }

    public void LogEnd()
    {
        PushLine("End", Epoch.Time);
    }

    public void LogDown(int x, int y)
    {
        PushLineBuffered("Down", Epoch.Time, x, y);
    }

    public void LogDrag(int x, int y, double pressure)
    {
        PushLineBuffered("Drag", Epoch.Time, x, y, pressure);
    }

    public void LogUp(int x, int y)
    {
        PushLine("Up", Epoch.Time, x, y);
    }

    public void LogClear()
    {
        PushLine("Clear", Epoch.Time);
    }

    public void LogSubmit()
    {
        PushLine("Submit", Epoch.Time);
    }
}
