/*
 * Logs periphery-task trials with the same structure as the other PL task loggers. The constructor
 * fixes the name, serializes the assessment and stores the script context. The additional headers
 * add the periphery task type plus the active calibration's distance and DPI. LogPeripheryTrial
 * writes nineteen values per row: ints for target position and for target and response
 * orientation, doubles for stimulus settings and phase timings, and the optional parameters object
 * as a string in the final column.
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

  public class PeripheryTaskLog : Logger {
    private readonly JsonObject assessment;
    private readonly JsonObject scriptContext;

    public override string Name { get; }

    public PeripheryTaskLog(string name, PLAssessmentInfo assessment, JsonObject scriptContext)
      : base(ApplicationData.Name, ApplicationData.Version, PlayerData.LoggingName, RALNOFENScience.Organization, RALNOFENScience.Study, SettingsMenu.BatteryNumber, new int[1] { SettingsMenu.RunNumber }, RALNOFENScience.PushLogs, "|") {
      Name = name;
      // Serialized here so that the header holds a JsonObject rather than the PLAssessmentInfo
      // itself.
      this.assessment = assessment.Serialize();
      this.scriptContext = scriptContext;
    }

    protected override JsonObject ConstructColumnMapping() {
      JsonObject mappings = new JsonObject();
      // DO NOT CHANGE THIS ORDER
      mappings.Add("default", new JsonArray() {
        "Trial",
        "TargetPosition",
        "TargetOrientation",
        "ResponseOrientation",
        "Correct",
        "SpatialFrequency",
        "Contrast",
        "Noise",
        "Dither",
        "Phase",
        "Orientation",
        "FixationTime",
        "CueTime",
        "CueHiddenTime",
        "FixationHiddenTime",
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

    /// <summary>
    /// Headers are built from fields set in the constructor, so they show the assessment and script
    /// context given at construction.
    /// </summary>
    protected override JsonObject ConstructAdditionalHeaders() {
      JsonObject headers = new JsonObject();

      headers.Add("TaskType", PLTaskType.PeripheryTask.ToPresentationName());
      headers.Add("Assessment", assessment);
      headers.Add("ScriptContext", scriptContext);
      headers.Add("Distance", VisualCalibration.GetActiveValues().distance);
      headers.Add("DPI", VisualCalibration.GetActiveValues().dpi);

      return headers;
    }

    public void LogPeripheryTrial(
      int trial,
      int targetPosition,
      int targetOrientation,
      int responseOrientation,
      bool responseCorrect,
      double spatialFrequency, 
      double contrast,
      double noise,
      double dither,
      double phase,
      double orientation,
      double fixationTime,
      double cueTime,
      double cueHiddenTime,
      double fixationHiddenTime,
      double presentationTime,
      double responseTime,
      double feedbackTime,
      JsonObject parameters = null
    ) {
      // The order must match the column list. The int orientations come before Correct, and the
      // double orientation comes after Phase, separate from targetOrientation.
      PushLine(
        trial,
        targetPosition,
        targetOrientation,
        responseOrientation,
        responseCorrect,
        spatialFrequency,
        contrast,
        noise,
        dither,
        phase,
        orientation,
        fixationTime,
        cueTime,
        cueHiddenTime,
        fixationHiddenTime,
        presentationTime,
        responseTime,
        feedbackTime,
        JsonValueToString(parameters)
      );
    }

  }
}
