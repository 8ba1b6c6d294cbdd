/*
 * Writes one row per dial trial under a single default layout, with the submission time, the
 * presentation steps serialized as a JSON array string, and the trial parameters. Headers add the
 * task type, the serialized assessment and the script context.
 */
using System.Collections.Generic;
using System.Linq;
using RALNOFEN.IO.Logging;
using RALNOFEN.Users;
using LightJson;
using Study;

/// <summary>
/// Logs data for <see cref="DialTask"/>.
/// </summary>
public class DialTaskLog : Logger
{
    private readonly JsonObject assessment;
    private readonly JsonObject scriptContext;

    public override string Name { get; }

    public DialTaskLog(string name, Stimuli.AssessmentInfo assessment, JsonObject scriptContext) : base(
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
                "Trial", "SubmissionTime", "PresentationSteps", "Parameters"
            }
        }
    };

    protected override JsonObject ConstructValueMapping() => new JsonObject();

    protected override JsonObject ConstructAdditionalHeaders() => new JsonObject
    {
        { "TaskType", TaskType.DialTask.ToPresentationName() },
        { "Assessment", assessment },
        { "ScriptContext", scriptContext}
    };

    public void LogDialTrial(int trial, double submissionTime, IEnumerable<int> presentationSteps, JsonObject parameters)
    {
        // Steps go through Print so the whole list fills the single PresentationSteps column.
        PushLine(
            trial,
            submissionTime,
            Print(presentationSteps),
            JsonValueToString(parameters)
        );
    }

    private string Print(IEnumerable<int> values)
    {
        // Each int is wrapped as a JsonValue so the sequence becomes a JsonArray. For example,
        // steps 2, 5, 5 give a three-element array, and an empty sequence gives an empty array. A
        // null sequence makes Select throw ArgumentNullException.
        var array = new JsonArray(values.Select(x => new JsonValue(x)).ToArray());
        return JsonValueToString(array);
    }
}
