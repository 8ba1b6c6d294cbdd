/*
 * Writes one row per near-transfer trial under the fixed name NearTransfer, recording block,
 * trial, current n-back level, correctness, stimulus type, image name, timeout and three
 * timestamps.
 */
using System;

using RALNOFEN.IO.Logging;
using RALNOFEN.Users;
using RALNOFEN.Utility;
using LightJson;
using Study;

/// <summary>
/// Logs data for <see cref="NearTransferTask"/>.
/// </summary>
public class NearTransferLog : Logger
{
    public override string Name => "NearTransfer";

    public NearTransferLog() : base(
        ApplicationData.Name, ApplicationData.Version,
        PlayerData.LoggingName,
        RALNOFENScience.Organization, RALNOFENScience.Study, SettingsMenu.BatteryNumber, new int[] { SettingsMenu.RunNumber },
        RALNOFENScience.PushLogs)
    { }

    protected override JsonObject ConstructColumnMapping() => new JsonObject
    {
        {
            "default", new JsonArray
            {
                "block", "trial", "n_level", "is_correct", "stim_type", "image", "timed_out", "presentation_time", "response_time", "expire_time"
            }
        },
    };

    /// <summary>
    /// stim_type is logged as an integer cast of StimulusType and is paired here with a table built
    /// from that enum.
    /// </summary>
    protected override JsonObject ConstructValueMapping() => new JsonObject
    {
        { "stim_type", EnumUtility.ToJsonObject<StimulusType>() }
    };

    public void LogNearTransferTrial(
        int blockNumber,
        int trialNumber,
        int currentNBackLevel,
        bool isCorrect,
        StimulusType stimulusType,
        NearTransferSet stimulusSet,
        StimulusImage stimulusImage,
        bool timedOut,
        double revealTime,
        double responseTime,
        double timeoutTime)
    {
        // revealTime fills presentation_time and timeoutTime fills expire_time. The image column
        // gets the name NearTransferStimManager returns for the set and image pair.
        PushLine(
            blockNumber,
            trialNumber,
            currentNBackLevel,
            isCorrect,
            (int) stimulusType,
            NearTransferStimManager.GetStimulusName(stimulusSet, stimulusImage),
            timedOut,
            revealTime,
            responseTime,
            timeoutTime);
    }
}
