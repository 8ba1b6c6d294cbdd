/*
 * Logs a CRM pipes session as several event types in one log: per-trial responses, the start of a
 * new grid, the solve button being pressed, each solve input, completion of the algorithm, and
 * completion of a grid. Every public method passes the event name first and then values in the
 * order of that event's column list, so adding a field means changing both the mapping and the
 * call. Trials carry an overall trial index plus the grid index and the trial's position within
 * that grid. The headers reuse the CRMGrid task type.
 */
using RALNOFEN.IO.Logging;
using RALNOFEN.Users;
using RALNOFEN.Utility;
using LightJson;
using Stimuli.SpatialRelease;
using Study;

/// <summary>
/// Logs data for CRM pipes grid task.
/// </summary>
public class CRMPipesTaskLog : Logger
{
    private readonly JsonObject assessment;
    private readonly JsonObject scriptContext;

    public override string Name { get; }

    public CRMPipesTaskLog(string name, Stimuli.AssessmentInfo assessment, JsonObject scriptContext) : base(
        ApplicationData.Name, ApplicationData.Version,
        PlayerData.LoggingName,
        RALNOFENScience.Organization, RALNOFENScience.Study, SettingsMenu.BatteryNumber, new int[] { SettingsMenu.RunNumber },
        RALNOFENScience.PushLogs)
    {
        Name = name;

        this.assessment = assessment.Serialize();
        this.scriptContext = scriptContext;
    }

    /// <summary>
    /// Each key is an EventType value. The first column of every list holds that name, and the rest
    /// follow the argument order of the matching PushLine call.
    /// </summary>
    protected override JsonObject ConstructColumnMapping() => new JsonObject
    {
        {
            "Trial", new JsonArray
            {
                "EventType", "Trial", "Grid", "GridTrial", "TargetColor", "TargetNumber", "MaskerAColor", "MaskerANumber", "MaskerBColor", "MaskerBNumber", "ResponseColor", "ResponseNumber", "CorrectResponse", "PresentationTime", "ResponseTime",
                "Parameters", "AlgorithmMetaData",
                "TargetInfo", "MaskerAInfo", "MaskerBInfo"
            }
        },
        {
            "NewGrid", new JsonArray
            {
                "EventType", "Timestamp", "SolvedGrid", "Correct"
            }
        },
        {
            "SolvePressed", new JsonArray
            {
                "EventType", "Timestamp", "MaxSolveInputs"
            }
        },
        {
            "SolveInput", new JsonArray
            {
                "EventType", "Timestamp", "SolveCount", "ResponseColor", "ResponseNumber"
            }
        },
        {
            "AlgorithmComplete", new JsonArray
            {
                "EventType", "Timestamp", "Thresholds"
            }
        },
        {
            "GridComplete", new JsonArray
            {
                "EventType", "Timestamp", "GridSolved"
            }
        }
    };

    /// <summary>
    /// The four color columns hold integer codes from ToInt, and each is paired with a table built
    /// from SelectionColor. The number columns have no table.
    /// </summary>
    protected override JsonObject ConstructValueMapping() => new JsonObject
    {
        { "TargetColor", EnumUtility.ToJsonObject<SelectionColor>() },
        { "MaskerAColor", EnumUtility.ToJsonObject<SelectionColor>() },
        { "MaskerBColor", EnumUtility.ToJsonObject<SelectionColor>() },
        { "ResponseColor", EnumUtility.ToJsonObject<SelectionColor>() }
    };

    /// <summary>
    /// TaskType is reported as CRMGrid, the same value CRMGridTaskLog uses.
    /// </summary>
    protected override JsonObject ConstructAdditionalHeaders() => new JsonObject
    {
        { "TaskType", TaskType.CRMGrid.ToPresentationName() },
        { "Assessment", assessment},
        { "ScriptContext", scriptContext}
    };

    public void LogTrial(int trial, int grid, int gridTrial, SpatialReleaseTrackInfo targetInfo, SpatialReleaseTrackInfo maskerAInfo, SpatialReleaseTrackInfo maskerBInfo, SelectionColor responseColor, SelectionNumber responseNumber, bool correctResponse, double presentationTime, double responseTime, JsonObject parameters, JsonObject algorithmMetaData)
    {
        // A track whose language equals TalkerLanguage.MAX is written as a fixed placeholder
        // sentence instead of its serialized JSON. For example, if only maskerA is at MAX, the
        // target and maskerB are written as JSON and the MaskerAInfo column gets the masker 1
        // placeholder. The color and number columns are still filled from such a track.
        PushLine(
            "Trial",
            trial,
            grid,
            gridTrial,
            targetInfo.color.ToInt(),
            targetInfo.number.ToInt(),
            maskerAInfo.color.ToInt(),
            maskerAInfo.number.ToInt(),
            maskerBInfo.color.ToInt(),
            maskerBInfo.number.ToInt(),
            responseColor.ToInt(),
            responseNumber.ToInt(),
            correctResponse,
            presentationTime,
            responseTime,
            JsonValueToString(parameters),
            JsonValueToString(algorithmMetaData),
            (targetInfo.language == TalkerLanguage.MAX) ? "No target info available" : JsonValueToString(targetInfo.Serialize()),
            (maskerAInfo.language == TalkerLanguage.MAX) ? "No masker 1 info available" : JsonValueToString(maskerAInfo.Serialize()),
            (maskerBInfo.language == TalkerLanguage.MAX) ? "No masker 2 info available" : JsonValueToString(maskerBInfo.Serialize())
        );
    }

    public void LogNewGrid(double currentTime, JsonArray solvedGrid, JsonArray correctTile)
    {
        // The correctTile array fills the Correct column, and both arrays are stored as JSON
        // strings.
        PushLine(
            "NewGrid",
            currentTime,
            JsonValueToString(solvedGrid),
            JsonValueToString(correctTile)
        );
    }

    public void LogSolvePressed(double currentTime, int maxSolveInputs)
    {
        PushLine(
            "SolvePressed",
            currentTime,
            maxSolveInputs
        );
    }

    public void LogSolveInput(double currentTime, int solveCount, SelectionColor responseColor, SelectionNumber responseNumber)
    {
        // solveCount fills the SolveCount column, and the color and number use ToInt like the
        // trial columns.
        PushLine(
            "SolveInput",
            currentTime,
            solveCount,
            responseColor.ToInt(),
            responseNumber.ToInt()
        );
    }

    public void LogPipesAlgorithmComplete(double currentTime, JsonArray thresholds)
    {
        // The thresholds array is stored as one JSON string.
        PushLine(
            "AlgorithmComplete",
            currentTime,
            JsonValueToString(thresholds)
        );
    }
    
    public void LogGridComplete(double currentTime, bool gridSolved)
    {
        PushLine(
            "GridComplete",
            currentTime,
            gridSolved
        );
    }
}
