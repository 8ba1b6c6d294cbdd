/*
 * Logs Landolt C trials for the PL tasks. The constructor takes the log name, serializes the
 * assessment info and keeps the script context. ConstructAdditionalHeaders then puts these into
 * the log headers, together with the task type and the active visual calibration's distance and
 * DPI. Each LogLandoltCTrial call pushes one row of thirteen values in column order, and the
 * optional parameters are turned into a string for the last column.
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

  public class LandoltCTaskLog : Logger {
    private readonly JsonObject assessment;
    private readonly JsonObject scriptContext;

    public override string Name { get; }

    public LandoltCTaskLog(string name, PLAssessmentInfo assessment, JsonObject scriptContext)
      : base(ApplicationData.Name, ApplicationData.Version, PlayerData.LoggingName, RALNOFENScience.Organization, RALNOFENScience.Study, SettingsMenu.BatteryNumber, new int[1] { SettingsMenu.RunNumber }, RALNOFENScience.PushLogs, "|") {
      // Name is get-only and assigned only here, so it stays fixed for the logger's lifetime.
      Name = name;
      // The assessment is serialized once, at construction, and the headers report that stored
      // JsonObject.
      this.assessment = assessment.Serialize();
      this.scriptContext = scriptContext;
    }

    protected override JsonObject ConstructColumnMapping() {
      JsonObject mappings = new JsonObject();
      // DO NOT CHANGE THIS ORDER
      mappings.Add("default", new JsonArray() {
        "Trial",
        "Target",
        "Response",
        "Correct",
        "Size",
        "Contrast",
        "Color",
        "Orientation",
        "FixationTime",
        "PresentationTime",
        "ResponseTime",
        "FeedbackTime",
        "Parameters"
      });

      return mappings;
    }

    protected override JsonObject ConstructValueMapping() {
      JsonObject valueMappings = new JsonObject();

      return valueMappings;
    }

    protected override JsonObject ConstructAdditionalHeaders() {
      JsonObject headers = new JsonObject();

      headers.Add("TaskType", PLTaskType.LandoltCTask.ToPresentationName());
      headers.Add("Assessment", assessment);
      headers.Add("ScriptContext", scriptContext);
      // GetActiveValues is called separately for distance and for DPI. Both values are read when
      // the headers are built, not when the logger is made.
      headers.Add("Distance", VisualCalibration.GetActiveValues().distance);
      headers.Add("DPI", VisualCalibration.GetActiveValues().dpi);

      return headers;
    }

    public void LogLandoltCTrial(
      int trial,
      int target,
      int responsePosition,
      bool responseCorrect,
      double size,
      double contrast,
      double color,
      double orientation,
      double fixationTime,
      double presentationTime,
      double responseTime,
      double feedbackTime,
      JsonObject parameters = null
    ) {
      PushLine(
        trial,
        target,
        responsePosition,
        responseCorrect,
        size,
        contrast,
        color,
        orientation,
        fixationTime,
        presentationTime,
        responseTime,
        feedbackTime,
        JsonValueToString(parameters)
      );
    }

  }
}
