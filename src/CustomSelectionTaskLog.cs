/*
 * Writes one row per custom selection trial under a single default column layout, with the
 * submission time, the chosen response as an integer and the trial parameters as a JSON string.
 * Headers add the task type, the serialized assessment and the script context given to the
 * constructor.
 */
using RALNOFEN.IO.Logging;
using RALNOFEN.Users;
using LightJson;
using Study;

/// <summary>
/// Logs data for <see cref="CustomSelectionTask"/>.
/// </summary>
public class CustomSelectionTaskLog : Logger
{
    private readonly JsonObject assessment;
    private readonly JsonObject scriptContext;
    
    public override string Name { get; }

    public CustomSelectionTaskLog(string name, Stimuli.AssessmentInfo assessment, JsonObject scriptContext) : base(
        ApplicationData.Name, ApplicationData.Version,
        PlayerData.LoggingName,
        RALNOFENScience.Organization, RALNOFENScience.Study, SettingsMenu.BatteryNumber, new int[] { SettingsMenu.RunNumber },
        RALNOFENScience.PushLogs)
    {
        Name = name;

        this.assessment = assessment.Serialize();
        this.scriptContext = scriptContext;
    }

    protected override JsonObject ConstructColumnMapping() => new JsonObject
    {
        {
            "default", new JsonArray
            {
                "Trial", "SubmissionTime", "Response", "Parameters"
            }
        }
    };

    /// <summary>
    /// Empty, since the response is a plain integer with no name table.
    /// </summary>
    protected override JsonObject ConstructValueMapping() => new JsonObject();

    protected override JsonObject ConstructAdditionalHeaders() => new JsonObject
    {
        { "TaskType", TaskType.CustomSelection.ToPresentationName() },
        { "Assessment", assessment },
        { "ScriptContext", scriptContext}
    };

    public void LogCustomSelectionTrial(int trial, double submissionTime, int response, JsonObject parameters)
    {
        // No event name is passed, so the four values follow the default columns in order.
        PushLine(
            trial,
            submissionTime,
            response,
            JsonValueToString(parameters)
        );
    }
}
