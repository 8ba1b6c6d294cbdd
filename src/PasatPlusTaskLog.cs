/*
 * Records one row per PasatPlus trial under a single "default" layout with snake_case column
 * names. The class does not override ConstructAdditionalHeaders. Each trial call pushes ten values
 * in column order, and the answer options arrive from the caller already as a string.
 */
using RALNOFEN.IO.Logging;
using Study;
using RALNOFEN.Utility;
using LightJson;
using Stimuli;

public class PasatPlusTaskLog : Logger
{
    public override string Name => "PasatPlus";

    public PasatPlusTaskLog() 
        : base(ApplicationData.Name, ApplicationData.Version, RALNOFEN.Users.PlayerData.LoggingName, RALNOFENScience.Organization, RALNOFENScience.Study, SettingsMenu.BatteryNumber, new int[] { SettingsMenu.RunNumber }, RALNOFENScience.PushLogs)
    {
    }

    protected override JsonObject ConstructColumnMapping()
    {
        var columns = new JsonObject();
        columns.Add("default", new JsonArray
        {
            "trial_number",
            "current_cue",
            "previous_number",
            "correct_sum",
            "set_of_answer_options",
            "presentation_time",
            "response_time",
            "reaction_time",
            "correctly_answered",
            "timed_out"
        });
        return columns;
    }

    protected override JsonObject ConstructValueMapping()
    {
        return new JsonObject();
    }

    public void LogPasatPlusTrial(int trialNumber, int currentCue, int previousNumber, int correctSum, string setOfAnswerOptions,
        double presentationTime, double responseTime, double reactionTime, bool correctlyAnswered, bool timedOut)
    {
        // The ten arguments match the ten columns by position. reactionTime and responseTime are
        // separate fields, so swapping them misplaces both.
        PushLine(trialNumber, currentCue, previousNumber, correctSum, setOfAnswerOptions,
            presentationTime, responseTime, reactionTime, correctlyAnswered, timedOut);
    }
}
