/*
 * Logs the per-row results of a D2 cancellation run under the name CancellationLog, between Start
 * and End events timed with Epoch.Time. Each row event records hit, miss, false-alarm and
 * correct-rejection counts, the stimulus, target and response sequences as strings, the hit
 * accuracy, and the row's start, end and processing times. Its Start and End layout matches
 * D2ActionLog's, which records individual actions instead.
 */
using System;

using RALNOFEN.IO.Logging;
using RALNOFEN.Utility;
using RALNOFEN.Users;
using LightJson;
using Study;

/// <summary>
/// Logs data for <see cref="D2Engine.D2Trial"/>.
/// </summary>
public class D2Log : Logger
{
    public override string Name => "CancellationLog";

    public D2Log() : base(
        ApplicationData.Name, ApplicationData.Version,
        PlayerData.LoggingName, RALNOFENScience.Organization, RALNOFENScience.Study, SettingsMenu.BatteryNumber, new int[] { SettingsMenu.RunNumber },
        RALNOFENScience.PushLogs)
    { }

    protected override JsonObject ConstructColumnMapping() => new JsonObject
    {
        {
            "Start", new JsonArray
            {
                "Event", "Time", "stimSet", "parameters"
            }
        },
        {
            "End", new JsonArray
            {
                "Event", "Time"
            }
        },
        {
            "Trial", new JsonArray
            {
                "Event", "stateName", "row", "lastInteractedCharacter", "hits", "misses", "falseAlarms", "correctRejections",
                "stimSequence", "targetSequence", "responses", "hitAccuracy", "trialStartTime", "trialEndTime", "processingTime"
            }
        }
    };

    protected override JsonObject ConstructValueMapping() => new JsonObject();

    public void LogD2TrialStart(D2Engine.StimSet stimSet, JsonObject parameters)
    {
        // stimSet is passed unconverted, while parameters becomes a JSON string.
        PushLineBuffered(
            "Start",
            Epoch.Time,
            stimSet,
            JsonValueToString(parameters));
    }

    public void LogD2TrialEnd()
    {
        PushLine(
            "End",
            Epoch.Time);
    }

    public void LogD2Row(string stateName, int row, int lastInteractedCharacter, int hits, int misses, int falseAlarms, int correctRejections, string stimSequence, string targetSequence, string responses, float hitAccuracy, double trialStartTime, double trialEndTime, double processingTime)
    {
        // Rows are written under the Trial event, and the fourteen values follow that list after
        // its Event column.
        PushLine(
            "Trial",
            stateName, row, lastInteractedCharacter, hits, misses, falseAlarms, correctRejections, stimSequence, targetSequence, responses, hitAccuracy, trialStartTime, trialEndTime, processingTime);
    }
}
