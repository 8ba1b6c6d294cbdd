/*
 * Records one Avdat task session as typed events: a Start line carrying the session parameters,
 * one Trial line per trial with its timings, sequences and key presses, and an End line. Each
 * public method passes an event name matching a key of the column mapping, followed by values in
 * the same order as that key's column list, so the mapping and the call must be edited together.
 * Start and End take their time from Epoch.Time, while trial timings come from the caller.
 */
using System;

using RALNOFEN.IO.Logging;
using RALNOFEN.Utility;
using RALNOFEN.Users;
using LightJson;
using Study;

/// <summary>
/// Logs data for interactions with <see cref="AvdatTaskLog"/> tasks.
/// </summary>
public class AvdatTaskLog : Logger
{
    public override string Name => "AvdatTaskEvents";

    /// <summary>
    /// Session metadata is read from static settings when the logger is built, and the run number
    /// is copied into a one-element array at that moment.
    /// </summary>
    public AvdatTaskLog() : base(
        ApplicationData.Name, ApplicationData.Version,
        PlayerData.LoggingName,
        RALNOFENScience.Organization, RALNOFENScience.Study, SettingsMenu.BatteryNumber, new int[] { SettingsMenu.RunNumber },
        RALNOFENScience.PushLogs)
    { }

    protected override JsonObject ConstructColumnMapping() => new JsonObject
    {
        {
            "Start", new JsonArray
            {
                "Event", "t", "Parameters"
            }
        },
        {
            "End", new JsonArray
            {
                "Event", "t"
            }
        },
        {
            "Trial", new JsonArray
            {
                "Event", "TrialNumber", "StimulusType", "Cued", "SequenceStartTime",
                "ExpectedSequence", "DistractorSequence",
                "InputPresentTime", "InputStartTime", "InputEndTime", "Input", "FirstInputResponseTime", "PerItemProcessingTimeMean", "PerItemProcessingTimeMedian", "PerItemProcessingTimeStdDev",
                "Timeout", "Correct", "KeyPresses"
            }
        },
    };

    /// <summary>
    /// Empty: no column here is paired with a code-to-name table.
    /// </summary>
    protected override JsonObject ConstructValueMapping() => new JsonObject { };

    public void LogStart(JsonObject parameters)
    {
        // Parameters, and in LogTrial the key presses, go through JsonValueToString so each one
        // fills a single column.
        PushLineBuffered(
            "Start",
            Epoch.Time,
            JsonValueToString(parameters));
    }

    public void LogEnd()
    {
        PushLine(
            "End",
            Epoch.Time);
    }

    public void LogTrial(
        int trialNumber,
        string stimulusType,
        bool cued,
        double sequenceStartTime,
        string expectedSequence,
        string distractorSequence,
        double inputPresentTime,
        double inputStartTime,
        double inputEndTime,
        string input,
        double firstInputResponseTime,
        double perItemProcessingTimeMean,
        double perItemProcessingTimeMedian,
        double perItemProcessingTimeStdDev,
        bool timeout,
        bool correct,
        JsonArray keyPresses)
    {
        PushLine(
            "Trial",
            trialNumber, stimulusType, cued, sequenceStartTime, expectedSequence, distractorSequence,
            inputPresentTime, inputStartTime, inputEndTime, input, firstInputResponseTime, perItemProcessingTimeMean, perItemProcessingTimeMedian, perItemProcessingTimeStdDev,
            timeout, correct, JsonValueToString(keyPresses));
    }
}
