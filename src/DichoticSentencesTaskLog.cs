/*
 * Records one row per trial of a dichotic-sentences task under a single "default" column layout.
 * The rows follow headers that hold the task type, the serialized assessment and the caller's
 * script context. Each LogDichoticSentencesTrial call pushes one line whose values follow the
 * column order, and the Print overloads fold each sequence into a single JSON-array field.
 */
using RALNOFEN.IO.Logging;
using Study;
using LightJson;
using System.Collections.Generic;
using System.Linq;
using Stimuli;

public class DichoticSentencesTaskLog : Logger
{
    /// <summary>
    /// Serialized once in the constructor, then written into the headers under "Assessment".
    /// </summary>
    private readonly JsonObject assessment;
    private readonly JsonObject scriptContext;

    public override string Name { get; }

    public DichoticSentencesTaskLog(string name, AssessmentInfo assessment, JsonObject scriptContext)
        : base(ApplicationData.Name, ApplicationData.Version, RALNOFEN.Users.PlayerData.LoggingName, RALNOFENScience.Organization, RALNOFENScience.Study, SettingsMenu.BatteryNumber, new int[] { SettingsMenu.RunNumber }, RALNOFENScience.PushLogs)
    {
        Name = name;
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
            "CorrectResponse",
            "PresentationTime",
            "ResponseTimes",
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
        headers.Add("TaskType", TaskType.DSI.ToPresentationName());
        headers.Add("Assessment", assessment);
        headers.Add("ScriptContext", scriptContext);
        return headers;
    }

    public void LogDichoticSentencesTrial(int trial, IEnumerable<int> targets, IEnumerable<int> responses, bool correctResponse,
        double presentationTime, IEnumerable<double> responseTimes, JsonObject parameters)
    {
        // The seven values match the seven "default" columns by position, so a column change needs
        // the same change here.
        PushLine(trial, Print(targets), Print(responses), correctResponse, presentationTime, Print(responseTimes), JsonValueToString(parameters));
    }

    private string Print(IEnumerable<int> values)
    {
        // For example, targets {2, 5, 9} become one field holding a three-element array. An empty
        // sequence yields an empty array, and a null one throws from Select.
        return JsonValueToString(new JsonArray(values.Select(x => new JsonValue(x)).ToArray()));
    }

    private string Print(IEnumerable<double> values)
    {
        return JsonValueToString(new JsonArray(values.Select(x => new JsonValue(x)).ToArray()));
    }
}
