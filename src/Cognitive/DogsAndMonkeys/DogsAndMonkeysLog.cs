/*
 * Logs one row per trial of the dogs-and-monkeys task under the fixed name DogsAndMonkeys.
 * LogDogsAndMonkeysTrial fills the eight columns by position.
 */
using UnityEngine;
using System;
using RALNOFEN.Utility;
using RALNOFEN.Users;
using RALNOFEN.IO.Logging;
using LightJson;
using Study;

namespace Cognitive.DogsAndMonkeys {

  public class DogsAndMonkeysLog : Logger {
    // Overridden members from Logger class.
    public override string Name {
      get { return "DogsAndMonkeys"; }
    }

    public DogsAndMonkeysLog() : base(ApplicationData.Name, ApplicationData.Version, PlayerData.LoggingName, RALNOFENScience.Organization, RALNOFENScience.Study, SettingsMenu.BatteryNumber, new int[1]{SettingsMenu.RunNumber}, RALNOFENScience.PushLogs, "|") { }

    // Overridden members from Logger class.
    protected override JsonObject ConstructColumnMapping() {
      JsonObject mappings = new JsonObject();
      //  DO NOT CHANGE THIS ORDER
      mappings.Add("default", new JsonArray() {
        "Stage",
        "Trial",
        "Target",
        "StimPos",
        "ChoicePos",
        "Correct",
        "PresentationTime",
        "ResponseTime"
      });

      return mappings;
    }

    // Overridden members from Logger class.
    protected override JsonObject ConstructValueMapping() {
      JsonObject valueMappings = new JsonObject();
      // Pairs the Stage column with a JSON object that EnumUtility builds from the Stage enum. The
      // stage itself is written only as an integer.
      valueMappings.Add("Stage", RALNOFEN.Utility.EnumUtility.ToJsonObject<DogsAndMonkeysEngine.Stage>("", true));
      return valueMappings;
    }

    public void LogDogsAndMonkeysTrial(DogsAndMonkeysEngine.Stage stage, int trial, bool target, int stimPos, int choicePos, bool isCorrect, double presentationTime, double responseTime) {
      // The int cast matches the Stage value mapping. The other seven values follow the column
      // list order, so adding a column means changing both lists.
      PushLine(
        (int)stage,
        trial,
        target,
        stimPos,
        choicePos,
        isCorrect,
        presentationTime,
        responseTime
      );
    }

  }

}
