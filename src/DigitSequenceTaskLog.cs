/*
 * Records one row per trial of a digit-sequence task under a single "default" column layout. The
 * rows follow headers that hold the task type, the serialized assessment and the caller's script
 * context. Each LogDigitSequenceTrial call pushes one line, folding targets, responses, every
 * input and the input times into single JSON-array fields.
 */
using RALNOFEN.IO.Logging;
using Study;
using LightJson;
using System.Collections.Generic;
using System.Linq;
using Stimuli;

public class DigitSequenceTaskLog : Logger
{
    private readonly JsonObject assessment;
    private readonly JsonObject scriptContext;

    public override string Name { get; }

    public DigitSequenceTaskLog(string name, AssessmentInfo assessment, JsonObject scriptContext)
        : base(ApplicationData.Name, ApplicationData.Version, RALNOFEN.Users.PlayerData.LoggingName, RALNOFENScience.Organization, RALNOFENScience.Study, SettingsMenu.BatteryNumber, new int[] { SettingsMenu.RunNumber }, RALNOFENScience.PushLogs)
    {
        Name = name;
        // Serialized once here and reused by ConstructAdditionalHeaders under "Assessment".
        this.assessment = assessment.Serialize();
        this.scriptContext = scriptContext;
    }

    protected override JsonObject ConstructColumnMapping()
    {
        var columns = new JsonObject();
        columns.Add("default", new JsonArray
        {
            "Trial",
            "Targets",
            "Responses",
            "AllInputs",
            "CorrectResponse",
            "PresentationTime",
            "InputTimes",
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
        headers.Add("TaskType", TaskType.DigitSequence.ToPresentationName());
        headers.Add("Assessment", assessment);
        headers.Add("ScriptContext", scriptContext);
        return headers;
    }

    public void LogDigitSequenceTrial(int trial, IEnumerable<int> targets, IEnumerable<int> responses, IEnumerable<int> allInputs,
        bool correctResponse, double presentationTime, IEnumerable<double> inputTimes, JsonObject parameters)
    {
        // The eight values match the eight "default" columns by position, so reordering either
        // side misaligns the log.
        PushLine(trial, Print(targets), Print(responses), Print(allInputs), correctResponse, presentationTime, Print(inputTimes), JsonValueToString(parameters));
    }

    private string Print(IEnumerable<int> values)
    {
        // Wraps each int as a JsonValue, so inputs {4, 4, 7} log as one field holding a
        // three-element array. An empty sequence gives an empty array.
        return JsonValueToString(new JsonArray(values.Select(x => new JsonValue(x)).ToArray()));
    }

    private string Print(IEnumerable<double> values)
    {
        // Folds times the same way, so each element stays a number inside the array. A null
        // sequence throws from Select.
        return JsonValueToString(new JsonArray(values.Select(x => new JsonValue(x)).ToArray()));
    }
}
