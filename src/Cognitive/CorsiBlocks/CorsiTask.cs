/*
 * Two loggers for a Corsi block task, one writing a row per response action and one writing a row
 * per trial. Both pass the same application, player, study, battery and run values to the Logger
 * base at construction. Each declares its columns in ConstructColumnMapping and writes rows by
 * passing values to PushLine in that column order. Each also stores the task's string form on
 * every Log call and builds Name from it, so a log's name follows its latest call.
 */
using UnityEngine;
using System;
using RALNOFEN.Utility;
using RALNOFEN.Users;
using RALNOFEN.IO.Logging;
using LightJson;
using Study;

namespace Cognitive.CorsiBlocks {
#region Corsi Action Log
  public class CorsiActionLog : Logger {
  
    /// <summary>
    /// This field stays null until LogCorsiAction first runs. C# concatenation treats null as
    /// empty, so until then Name returns just "Action".
    /// </summary>
    protected string taskName;

    // Overridden members from Logger class.
    public override string Name { get {  return taskName + "Action";} }

    /// <summary>
    /// The settings values are read when the logger is built, and the run number is wrapped in a
    /// one-element array.
    /// </summary>
    public CorsiActionLog() : base(ApplicationData.Name, ApplicationData.Version, PlayerData.LoggingName, RALNOFENScience.Organization, RALNOFENScience.Study, SettingsMenu.BatteryNumber, new int[1]{SettingsMenu.RunNumber}, RALNOFENScience.PushLogs, "|") { }


    // Overridden members from Logger class.
    protected override JsonObject ConstructColumnMapping() { 
      JsonObject mappings = new JsonObject();

      //  DO NOT CHANGE THIS ORDER
      mappings.Add("default", new JsonArray() {      
        "task",   
        "trial",
        "action",
        "button_pressed",
        "time_out",
        "dwell_time",
        "response_time"
      });
    
      return mappings;
    }

    // Overridden members from Logger class.
    protected override JsonObject ConstructValueMapping() {
      JsonObject valueMappings = new JsonObject();

      return valueMappings;
    }

    public void LogCorsiAction(CorsiTask task, int trial, int action, int buttonPressed, bool timeOut, double dwellTime, double responseTime) {
      // This is set before PushLine so that Name reflects this call's task. Logging different
      // tasks through one instance changes the name between rows.
      taskName = task.ToString();
      // Seven values, one per column and in column order. The task object and the bool timeOut are
      // passed as they are, and PushLine formats them.
      PushLine(
        task,
        trial,
        action, 
        buttonPressed, 
        timeOut,
        dwellTime,
        responseTime
      );
    }
  }
#endregion

#region Corsi Trial Log
  public class CorsiBlockLog : Logger {
    /// <summary>
    /// This follows the same pattern as the action log, but Name ends in "Trial", so the two logs
    /// for one task get distinct names.
    /// </summary>
    protected string taskName;
    public override string Name { get { return taskName + "Trial"; } }

    public CorsiBlockLog() : base(ApplicationData.Name, ApplicationData.Version, PlayerData.LoggingName, RALNOFENScience.Organization, RALNOFENScience.Study, SettingsMenu.BatteryNumber, new int[1]{SettingsMenu.RunNumber}, RALNOFENScience.PushLogs, "|") { }

    protected override JsonObject ConstructColumnMapping() { 
      JsonObject mappings = new JsonObject();

      //  DO NOT CHANGE THIS ORDER
      mappings.Add("default", new JsonArray() {      
        "task",        
        "stage",        
        "trial",
        "target_sequence",
        "response_sequence",
        "perfect_answer",
        "clear_count",
        "presentation_time",
        "response_start_time",
        "response_submit_time"
      });
    
      return mappings;
    }

    // Overridden members from Logger class.
    protected override JsonObject ConstructValueMapping() {
      JsonObject valueMappings = new JsonObject();

      return valueMappings;
    }

  public void LogCorsiBlockTrial(CorsiTask task, CorsiStage stage, int trialNum, string targetSequence, string responseSequence, bool isPerfect, int clearCount, 
          double presentationTime, double responseStartTime, double responseSubmitTime) {
      taskName = task.ToString();

      // Ten values in column order: stage follows task, and the three times close the row.
      PushLine(
        task,
        stage,
        trialNum,
        targetSequence,
        responseSequence,
        isPerfect,
        clearCount,
        presentationTime,
        responseStartTime,
        responseSubmitTime
      );
    }
  }
  #endregion
}
