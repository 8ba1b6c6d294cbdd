/*
 * Writes one row per CRM grid trial under a single default column layout, and adds file-level
 * headers naming the task type, the serialized assessment and the caller's script context. The
 * trial method takes the target and two masker tracks. It logs only the target's color and number
 * as plain columns and stores all three tracks in full as serialized JSON strings in the last
 * three columns.
 */
using RALNOFEN.IO.Logging;
using RALNOFEN.Users;
using RALNOFEN.Utility;
using LightJson;
using Stimuli.SpatialRelease;
using Study;

/// <summary>
/// Logs data for <see cref="CRMGridTask"/>.
/// </summary>
public class CRMGridTaskLog : Logger
{
    private readonly JsonObject assessment;
    private readonly JsonObject scriptContext;

    public override string Name { get; }

    /// <summary>
    /// Name comes from the caller, so separate instances can log under different names. The
    /// assessment is kept in serialized form for ConstructAdditionalHeaders.
    /// </summary>
    public CRMGridTaskLog(string name, Stimuli.AssessmentInfo assessment, JsonObject scriptContext) : base(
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
                "Trial", "TargetColor", "TargetNumber", "ResponseColor", "ResponseNumber", "CorrectResponse", "PresentationTime", "ResponseTime",
                "Parameters", "AlgorithmMetaData",
                "TargetInfo", "MaskerAInfo", "MaskerBInfo"
            }
        }
    };

    /// <summary>
    /// Colors are logged as integer codes, and each color column is paired here with a table built
    /// from the SelectionColor enum.
    /// </summary>
    protected override JsonObject ConstructValueMapping() => new JsonObject
    {
        { "TargetColor", EnumUtility.ToJsonObject<SelectionColor>() },
        { "ResponseColor", EnumUtility.ToJsonObject<SelectionColor>() }
    };

    protected override JsonObject ConstructAdditionalHeaders() => new JsonObject
    {
        { "TaskType", TaskType.CRMGrid.ToPresentationName() },
        { "Assessment", assessment},
        { "ScriptContext", scriptContext}
    };

    public void LogCRMGridTrial(int trial, SpatialReleaseTrackInfo targetInfo, SpatialReleaseTrackInfo maskerAInfo, SpatialReleaseTrackInfo maskerBInfo, SelectionColor responseColor, SelectionNumber responseNumber, bool correctResponse, double presentationTime, double responseTime, JsonObject parameters, JsonObject algorithmMetaData)
    {
        // No event name is passed, so these thirteen values line up in order with the default
        // column list.
        PushLine(
            trial,
            (int)targetInfo.color,
            targetInfo.number.ToInt(),
            (int)responseColor,
            responseNumber.ToInt(),
            correctResponse,
            presentationTime,
            responseTime,
            JsonValueToString(parameters),
            JsonValueToString(algorithmMetaData),
            JsonValueToString(targetInfo.Serialize()),
            JsonValueToString(maskerAInfo.Serialize()),
            JsonValueToString(maskerBInfo.Serialize())
        );
    }
}
