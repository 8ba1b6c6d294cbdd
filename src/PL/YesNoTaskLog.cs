/*
 * Logs yes/no task trials under a name given at construction. The yes/no task type, the serialized
 * assessment, the script context and the active calibration's distance and DPI are added as
 * headers. Each LogYesNoTrial call writes twenty-one values. These are three bools for target,
 * response and correctness, then the target stimulus settings, then settings for two flankers
 * labelled A and B, then four phase times, and finally the optional parameters as a string.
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

  public class YesNoTaskLog : Logger {
    private readonly JsonObject assessment;
    private readonly JsonObject scriptContext;

    public override string Name { get; }

    public YesNoTaskLog(string name, PLAssessmentInfo assessment, JsonObject scriptContext)
      : base(ApplicationData.Name, ApplicationData.Version, PlayerData.LoggingName, RALNOFENScience.Organization, RALNOFENScience.Study, SettingsMenu.BatteryNumber, new int[1] { SettingsMenu.RunNumber }, RALNOFENScience.PushLogs, "|") {
      Name = name;
      // Converted once here, and the header reports this stored object.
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
        "SpatialFrequency",
        "Contrast",
        "Noise",
        "Dither",
        "Phase",
        "FlankerSpatialFrequency",
        "FlankerContrast",
        "FlankerSeparation",
        "FlankerAOrientation",
        "FlankerBOrientation",
        "FlankerAPhase",
        "FlankerBPhase",
        "FixationTime",
        "PresentationTime",
        "ResponseTime",
        "FeedbackTime",
        "Parameters"
      });


      return mappings;
    }

    /// <summary>
    /// Returns an empty mapping, so no column is given a value mapping.
    /// </summary>
    protected override JsonObject ConstructValueMapping() {
      JsonObject valueMappings = new JsonObject();

      return valueMappings;
    }

    protected override JsonObject ConstructAdditionalHeaders() {
      JsonObject headers = new JsonObject();

      headers.Add("TaskType", PLTaskType.YesNoTask.ToPresentationName());
      headers.Add("Assessment", assessment);
      headers.Add("ScriptContext", scriptContext);
      // Distance and DPI come from two separate GetActiveValues calls made while the headers are
      // built.
      headers.Add("Distance", VisualCalibration.GetActiveValues().distance);
      headers.Add("DPI", VisualCalibration.GetActiveValues().dpi);

      return headers;
    }

    public void LogYesNoTrial(
      int trial,
      bool target,
      bool response,
      bool responseCorrect,
      double spatialFrequency,
      double contrast,
      double noise,
      double dither,
      double phase,
      double flankerSpatialFrequency,
      double flankerContrast,
      double flankerSeparation,
      double flankerAOrientation,
      double flankerBOrientation,
      double flankerAPhase,
      double flankerBPhase,
      double fixationTime,
      double presentationTime,
      double responseTime,
      double feedbackTime,
      JsonObject parameters = null
    ) {
      // The flanker values follow the target's Phase in column order, with A before B for
      // orientation and again for phase. All of these are doubles, so swapping any pair here would
      // compile but put values under the wrong headers.
      PushLine(
        trial,
        target,
        response,
        responseCorrect,
        spatialFrequency,
        contrast,
        noise,
        dither,
        phase,
        flankerSpatialFrequency,
        flankerContrast,
        flankerSeparation,
        flankerAOrientation,
        flankerBOrientation,
        flankerAPhase,
        flankerBPhase,
        fixationTime,
        presentationTime,
        responseTime,
        feedbackTime,
        JsonValueToString(parameters)
      );
    }

  }
}
