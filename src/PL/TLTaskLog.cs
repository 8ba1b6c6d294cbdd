/*
 * Logs TL task trials in fourteen columns and follows the PL logger pattern. The name is set by
 * the constructor, and the serialized assessment and the script context are written into the
 * additional headers along with the TL task type and the calibration's distance and DPI. Unlike
 * the other PL loggers, it takes a required JsonArray of stimuli. LogTLTrial turns that array into
 * a string for the Stimuli column, just before the optional parameters.
 */
using UnityEngine;
using System;
using RALNOFEN.Utility;
using RALNOFEN.Users;
using RALNOFEN.IO.Logging;
using LightJson;
using Study;
using Stimuli.PL;

namespace PL {

  public class TLTaskLog : Logger {
    private readonly JsonObject assessment;
    private readonly JsonObject scriptContext;

    public override string Name { get; }

    public TLTaskLog(string name, PLAssessmentInfo assessment, JsonObject scriptContext)
      : base(ApplicationData.Name, ApplicationData.Version, PlayerData.LoggingName, RALNOFENScience.Organization, RALNOFENScience.Study, SettingsMenu.BatteryNumber, new int[1] { SettingsMenu.RunNumber }, RALNOFENScience.PushLogs, "|") {
      Name = name;
      // ConstructAdditionalHeaders reads the stored assessment and script context, and neither
      // readonly field is reassigned after construction.
      this.assessment = assessment.Serialize();
      this.scriptContext = scriptContext;
    }

    protected override JsonObject ConstructColumnMapping() {
      JsonObject mappings = new JsonObject();
      // DO NOT CHANGE THIS ORDER
      mappings.Add("default", new JsonArray() {
        "Trial",
        "TargetPosition",
        "TargetResponse",
        "Response",
        "Correct",
        "FixationTime",
        "PresentationTime",
        "HiddenTime",
        "MaskTime",
        "MaskHiddenTime",
        "ResponseTime",
        "FeedbackTime",
        "Stimuli",
        "Parameters"
      });

      return mappings;
    }

    protected override JsonObject ConstructValueMapping() {
      JsonObject valueMappings = new JsonObject();

      return valueMappings;
    }

    /// <summary>
    /// TaskType comes from PLTaskType.TLTask, so the header names the TL task whatever name was
    /// passed to the constructor.
    /// </summary>
    protected override JsonObject ConstructAdditionalHeaders() {
      JsonObject headers = new JsonObject();

      headers.Add("TaskType", PLTaskType.TLTask.ToPresentationName());
      headers.Add("Assessment", assessment);
      headers.Add("ScriptContext", scriptContext);
      headers.Add("Distance", VisualCalibration.GetActiveValues().distance);
      headers.Add("DPI", VisualCalibration.GetActiveValues().dpi);

      return headers;
    }

    public void LogTLTrial(
      int trial,
      int targetPosition,
      int targetResponse,
      int response,
      bool responseCorrect,
      double fixationTime,
      double presentationTime,
      double hiddenTime,
      double maskTime,
      double maskHiddenTime,
      double responseTime,
      double feedbackTime,
      JsonArray stimuli,
      JsonObject parameters = null
    ) {
      // Both JSON arguments go through JsonValueToString, so the Stimuli and Parameters columns
      // hold strings. The timing doubles run from fixation through mask to feedback, in column
      // order.
      PushLine(
        trial,
        targetPosition,
        targetResponse,
        response,
        responseCorrect,
        fixationTime,
        presentationTime,
        hiddenTime,
        maskTime,
        maskHiddenTime,
        responseTime,
        feedbackTime,
        JsonValueToString(stimuli),
        JsonValueToString(parameters)
      );
    }

  }
}
