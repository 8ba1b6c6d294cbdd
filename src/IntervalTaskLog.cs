/*
 * Records one row per trial of an interval task, with the task type chosen by the caller so one
 * class can serve several TaskType values. Headers carry that type's presentation name, the
 * serialized assessment and the script context. Each LogIntervalTrial call pushes seven values in
 * the "default" column order.
 */
using RALNOFEN.IO.Logging;
using Study;
using LightJson;
using Stimuli;

public class IntervalTaskLog : Logger
{
    /// <summary>
    /// Kept only to name the task in the headers; it does not change the columns.
    /// </summary>
    private readonly TaskType taskType;
    private readonly JsonObject assessment;
    private readonly JsonObject scriptContext;

    public override string Name { get; }

    public IntervalTaskLog(string name, TaskType taskType, AssessmentInfo assessment, JsonObject scriptContext)
        : base(ApplicationData.Name, ApplicationData.Version, RALNOFEN.Users.PlayerData.LoggingName, RALNOFENScience.Organization, RALNOFENScience.Study, SettingsMenu.BatteryNumber, new int[] { SettingsMenu.RunNumber }, RALNOFENScience.PushLogs)
    {
        Name = name;
        this.taskType = taskType;
        this.assessment = assessment.Serialize();
        this.scriptContext = scriptContext;
    }

    protected override JsonObject ConstructColumnMapping()
    {
        var columns = new JsonObject();
        columns.Add("default", new JsonArray
        {
            "Trial",
            "TargetInterval",
            "ResponseInterval",
            "CorrectResponse",
            "PresentationTimes",
            "ResponseTime",
            "Parameters"
        });
        return columns;
    }

    protected override JsonObject ConstructValueMapping()
    {
        return new JsonObject();
    }

    protected override JsonObject ConstructAdditionalHeaders()
    {
        var headers = new JsonObject();
        headers.Add("TaskType", taskType.ToPresentationName());
        headers.Add("Assessment", assessment);
        headers.Add("ScriptContext", scriptContext);
        return headers;
    }

    public void LogIntervalTrial(int trial, int targetInterval, int responseInterval, bool correctResponse, JsonArray presentationTimes, double responseTime, JsonObject parameters)
    {
        // Unlike the scalar fields, presentationTimes is already a JsonArray and parameters a
        // JsonObject, so both are rendered to strings to fit one field each.
        PushLine(trial, targetInterval, responseInterval, correctResponse, JsonValueToString(presentationTimes), responseTime, JsonValueToString(parameters));
    }
}
