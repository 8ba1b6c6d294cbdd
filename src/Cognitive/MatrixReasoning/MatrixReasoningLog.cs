/*
 * Logs matrix-reasoning actions as rows of six columns under the fixed name MatrixReasoningLog.
 * The stage is stored as an integer and is described by a value mapping.
 */
using UnityEngine;
using System;
using RALNOFEN.Utility;
using RALNOFEN.Users;
using RALNOFEN.IO.Logging;
using LightJson;
using Study;

namespace Cognitive.MatrixReasoning {

  public class MatrixReasoningLog : Logger {

    public override string Name {
      get { return "MatrixReasoningLog"; }
    }

    public MatrixReasoningLog()
      : base(ApplicationData.Name, ApplicationData.Version, PlayerData.LoggingName, RALNOFENScience.Organization, RALNOFENScience.Study, SettingsMenu.BatteryNumber, new int[1] { SettingsMenu.RunNumber }, RALNOFENScience.PushLogs, "|") { }

    protected override JsonObject ConstructColumnMapping() {
      JsonObject mappings = new JsonObject();
      //  DO NOT CHANGE THIS ORDER
      mappings.Add("default", new JsonArray() {
        "Stage",
        "ProblemNumber",
        "CurrentResponse",
        "CorrectResponse",
        "NavDirection",
        "Time"
      });

      return mappings;
    }

    protected override JsonObject ConstructValueMapping() {
      JsonObject valueMappings = new JsonObject();
      // Pairs the Stage column with a JSON object built from MatrixReasoningEngine.Stage. This
      // goes with the int cast in LogMatrixReasoningAction.
      valueMappings.Add("Stage", RALNOFEN.Utility.EnumUtility.ToJsonObject<MatrixReasoningEngine.Stage>("", true));
      return valueMappings;
    }

    public void LogMatrixReasoningAction(MatrixReasoningEngine.Stage stage, int problemNumber, int currentResponse, int correctResponse, int navigationDirection, double time) {
      // Arguments follow the column list one to one: navigationDirection fills NavDirection and
      // time fills Time.
      PushLine(
        (int)stage,
        problemNumber,
        currentResponse,
        correctResponse,
        navigationDirection,
        time
      );
    }
  }
}
