/*
 * Records one row per REABX trial under a single "default" layout that starts with Block and then
 * Trial. Headers hold the task type, the serialized assessment and the script context. Stimulus
 * and response categories are plain ints and the value mapping is empty, so no category names are
 * attached to them.
 */
using RALNOFEN.IO.Logging;
using Study;
using LightJson;
using Stimuli;

public class REABXTaskLog : Logger
{
    private readonly JsonObject assessment;
    private readonly JsonObject scriptContext;

    public override string Name { get; }

    public REABXTaskLog(string name, AssessmentInfo assessment, JsonObject scriptContext)
        : base(ApplicationData.Name, ApplicationData.Version, RALNOFEN.Users.PlayerData.LoggingName, RALNOFENScience.Organization, RALNOFENScience.Study, SettingsMenu.BatteryNumber, new int[] { SettingsMenu.RunNumber }, RALNOFENScience.PushLogs)
    {
        Name = name;
        // Serialized once here; ConstructAdditionalHeaders reuses it under "Assessment".
        this.assessment = assessment.Serialize();
        this.scriptContext = scriptContext;
    }

    protected override JsonObject ConstructColumnMapping()
    {
        var columns = new JsonObject();
        columns.Add("default", new JsonArray
        {
            "Block",
            "Trial",
            "StimulusCategory",
            "ResponseCategory",
            "CorrectResponse",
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
        headers.Add("TaskType", TaskType.REABX.ToPresentationName());
        headers.Add("Assessment", assessment);
        headers.Add("ScriptContext", scriptContext);
        return headers;
    }

    public void LogREABXTrial(int block, int trial, int stimulusCategory, int responseCategory, bool correctResponse, 
        double presentationTime, double responseTime, JsonObject parameters)
    {
        // Eight values go in column order, block first. Parameters is rendered to a string so it
        // fits one field.
        PushLine(block, trial, stimulusCategory, responseCategory, correctResponse, presentationTime, responseTime, JsonValueToString(parameters));
    }
}
