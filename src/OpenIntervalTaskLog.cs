/*
 * Records one row per trial of an open-interval task under a single "default" column layout, with
 * headers holding the task type, the serialized assessment and the script context. Each
 * LogOpenIntervalTrial call pushes eight values in column order. These are three booleans for
 * correctness, whether a response came and whether a stimulus was shown, then three times and the
 * rendered parameters.
 */
using RALNOFEN.IO.Logging;
using Study;
using LightJson;
using Stimuli;

public class OpenIntervalTaskLog : Logger
{
    private readonly JsonObject assessment;
    private readonly JsonObject scriptContext;

    public override string Name { get; }

    public OpenIntervalTaskLog(string name, AssessmentInfo assessment, JsonObject scriptContext)
        : base(ApplicationData.Name, ApplicationData.Version, RALNOFEN.Users.PlayerData.LoggingName, RALNOFENScience.Organization, RALNOFENScience.Study, SettingsMenu.BatteryNumber, new int[] { SettingsMenu.RunNumber }, RALNOFENScience.PushLogs)
    {
        Name = name;
        // Serialized once at construction for the "Assessment" header.
        this.assessment = assessment.Serialize();
        this.scriptContext = scriptContext;
    }

    protected override JsonObject ConstructColumnMapping()
    {
        var columns = new JsonObject();
        columns.Add("default", new JsonArray
        {
            "Trial",
            "Correct",
            "Responsed",
            "StimulusPresented",
            "TrialStartTime",
            "PresentationTime",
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
        headers.Add("TaskType", TaskType.OpenInterval.ToPresentationName());
        headers.Add("Assessment", assessment);
        headers.Add("ScriptContext", scriptContext);
        return headers;
    }

    public void LogOpenIntervalTrial(int trial, bool correct, bool responsed, bool stimulusPresented,
        double trialStartTime, double presentationTime, double responseTime, JsonObject parameters)
    {
        // Each value goes to the column at the same index. Parameters is rendered to a string so
        // it occupies one field.
        PushLine(trial, correct, responsed, stimulusPresented, trialStartTime, presentationTime, responseTime, JsonValueToString(parameters));
    }
}
