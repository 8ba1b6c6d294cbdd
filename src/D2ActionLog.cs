/*
 * Logs individual actions in a D2 cancellation run under the fixed name CancellationLogAction: a
 * Start event with the stimulus set and parameters, one Action event per action, and an End event.
 * Start and End take their time from Epoch.Time, while each action carries the caller's own timing
 * values.
 */
using System;

using RALNOFEN.IO.Logging;
using RALNOFEN.Utility;
using RALNOFEN.Users;
using LightJson;
using Study;

/// <summary>
/// Logs data for <see cref="D2Action"/>.
/// </summary>
public class D2ActionLog : Logger
{
    public override string Name => "CancellationLogAction";

    public D2ActionLog() : base(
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
            "Action", new JsonArray
            {
                "Event", "stateName", "action", "row", "characterPosition", "itemsProcessedSinceLastAction",
                "timeSinceLastSelectionOrRowStart", "stimSelected", "selectionIsTarget", "actionTime"
            }
        }
    };

    public void LogD2ActionStart(D2Engine.StimSet stimSet, JsonObject parameters)
    {
        // stimSet is passed as the D2Engine.StimSet value itself, unlike parameters, which is
        // turned into a string.
        PushLineBuffered(
            "Start",
            Epoch.Time,
            stimSet,
            JsonValueToString(parameters));
    }

    public void LogD2ActionEnd()
    {
        PushLine(
            "End",
            Epoch.Time);
    }

    /// <summary>
    /// Empty: no column is paired with a name table.
    /// </summary>
    protected override JsonObject ConstructValueMapping() => new JsonObject();

    public void LogD2Action(string stateName, int action, int row, int characterPosition, int itemsProcessedSinceLastSelection, double timeSinceLastSelectionOrRowStart, string stimSelected, bool selectionIsTarget, double actionTime)
    {
        // Arguments follow the Action column order, and itemsProcessedSinceLastSelection fills the
        // itemsProcessedSinceLastAction column.
        PushLine(
            "Action",
            stateName, action, row, characterPosition, itemsProcessedSinceLastSelection, timeSinceLastSelectionOrRowStart, stimSelected, selectionIsTarget, actionTime);
    }
}
