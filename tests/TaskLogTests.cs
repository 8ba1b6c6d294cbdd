/*
 * Runs each task log once, the way its task calls it, then reads the file back through LogFile and
 * compares header entries, the column list of the layout used, and the rows. The constructor
 * points the log folder at a new temporary path and sets every static the headers read, and
 * Dispose deletes that folder. Rows that carry a value the log fills in itself, shown as a run of
 * digits in the patterns, are matched with regular expressions; all other rows are compared as
 * exact text. Shared parameters, a shared script context and the Track helper keep the calls
 * short.
 */
using System;
using System.IO;
using Cognitive.CorsiBlocks;
using Cognitive.DogsAndMonkeys;
using Cognitive.MatrixReasoning;
using LightJson;
using RALNOFEN.IO.Logging;
using RALNOFEN.Users;
using Stimuli;
using Stimuli.PL;
using Stimuli.Pod;
using Stimuli.SpatialRelease;
using Study;
using Vision;
using Xunit;

/// <summary>
/// One test a log class, each called as its task calls it.
/// </summary>
public partial class TaskLogTests : IDisposable
{
    /// <summary>
    /// Its text, {"Level":2}, is what Start rows and Parameters columns are checked against; being
    /// static, it is the same object in every test.
    /// </summary>
    private static readonly JsonObject Parameters = new JsonObject { { "Level", 2 } };
    /// <summary>
    /// Written into the header as ScriptContext; the CRM grid and Pod custom selection tests check
    /// its text.
    /// </summary>
    private static readonly JsonObject ScriptContext = new JsonObject { { "Script", "s1" } };
    /// <summary>
    /// A Start row: the event, a run of digits the log fills in itself, then the parameters as
    /// compact JSON; it is anchored at both ends, so any extra cell fails.
    /// </summary>
    private const string StartRow = @"^Start\|\d+\|\{""Level"":2\}$";
    /// <summary>
    /// An End row holds only the event name and that same run of digits.
    /// </summary>
    private const string EndRow = @"^End\|\d+$";

    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own folder under the temp
    /// path; LogFile needs this because it expects exactly one matching file. The values set here
    /// are the ones the header asserts look for, such as RunNumber 5 showing as [5].
    /// </summary>
    public TaskLogTests()
    {
        // The folder does not exist until a log pushes its first line, which the drawing test
        // relies on.
        Logger.LogDirectory = Path.Combine(Path.GetTempPath(), "TaskLogsTests", Guid.NewGuid().ToString());
        ApplicationData.Name = "Trainer";
        ApplicationData.Version = "1.2";
        PlayerData.LoggingName = "player7";
        RALNOFENScience.Organization = "Lab";
        RALNOFENScience.Study = "Pilot";
        RALNOFENScience.PushLogs = true;
        SettingsMenu.BatteryNumber = 4;
        SettingsMenu.RunNumber = 5;
        // These reach the PL log headers, where they are checked as 57.5 and 96.
        VisualCalibration.Distance = 57.5;
        VisualCalibration.DPI = 96;
    }

    /// <summary>
    /// xUnit calls this after each test; the Exists check covers tests that never pushed a line and
    /// so never made the folder.
    /// </summary>
    public void Dispose()
    {
        if (Directory.Exists(Logger.LogDirectory))
        {
            Directory.Delete(Logger.LogDirectory, true);
        }
    }

    /// <summary>
    /// Builds a track from its three fields so the CRM calls fit on a few lines.
    /// </summary>
    private static SpatialReleaseTrackInfo Track(SelectionColor color, SelectionNumber number, TalkerLanguage language) =>
        new SpatialReleaseTrackInfo { color = color, number = number, language = language };

    /// <summary>
    /// Layout "0" is the Gabor layout, matching the row's first cell; Distractor goes in as 1, and
    /// the float arguments print as short decimals such as 0.5 and -1.5. The spawn time is matched
    /// as digits.
    /// </summary>
    [Fact]
    public void SpawnLogWritesAGaborRow()
    {
        new SpawnLog().LogSpawnedGabor(9, 1, 2, ObjectType.Distractor, 0.5f, -1.5f, 4f, 0.25f, 90f, 0.125f);
        var file = new LogFile();
        Assert.Equal("stimulus_type|id|block|trial|type|x|y|spawn_time|spatial_frequency|contrast|orientation|offset", file.Columns("0"));
        Assert.Matches(@"^0\|9\|1\|2\|1\|0.5\|-1.5\|\d+\|4\|0.25\|90\|0.125$", file.Rows[0]);
    }

    /// <summary>
    /// Unlike most logs here, the contour log writes its shape, interaction and medal enums by
    /// name, and the distractor object and gabors array each land as compact JSON in a single cell.
    /// A log with one layout keys it "default".
    /// </summary>
    [Fact]
    public void ContourLogWritesEnumsByName()
    {
        new ContourLog().LogContour(3, ContourClass.Square, 12, 0.5f, 1.5f, 45f, 10f, 20f, 30f, 40f, 140f, ContourInteraction.Hit, 11.5f, 21.5f, Medal.Gold, 1.25, 2.5,
            new JsonObject { { "Kind", "Ring" } }, new JsonArray { 1, 2 });
        var file = new LogFile();
        Assert.Equal("trial|shape|inducers|orientationJitter|spatialJitter|orientation|x|y|w|h|perimeter|interaction|pressX|pressY|medal|presentationTime|endTime|distractor|gabors", file.Columns("default"));
        Assert.Equal(@"3|Square|12|0.5|1.5|45|10|20|30|40|140|Hit|11.5|21.5|Gold|1.25|2.5|{""Kind"":""Ring""}|[1,2]", file.Rows[0]);
    }

    /// <summary>
    /// Bools appear as True and False, their .NET text, while the key presses array keeps its JSON
    /// quotes. The Trial layout begins with Event, the column the row's first cell fills.
    /// </summary>
    [Fact]
    public void AvdatTaskLogWritesStartTrialAndEnd()
    {
        var log = new AvdatTaskLog();
        log.LogStart(Parameters);
        log.LogTrial(1, "Digits", true, 1.5, "123", "456", 2.5, 3.5, 4.5, "124", 0.25, 0.5, 0.75, 0.125, false, true, new JsonArray { "1", "2" });
        log.LogEnd();
        var file = new LogFile();
        Assert.Equal("Event|TrialNumber|StimulusType|Cued|SequenceStartTime|ExpectedSequence|DistractorSequence|InputPresentTime|InputStartTime|InputEndTime|Input|FirstInputResponseTime|PerItemProcessingTimeMean|PerItemProcessingTimeMedian|PerItemProcessingTimeStdDev|Timeout|Correct|KeyPresses", file.Columns("Trial"));
        Assert.Matches(StartRow, file.Rows[0]);
        Assert.Equal(@"Trial|1|Digits|True|1.5|123|456|2.5|3.5|4.5|124|0.25|0.5|0.75|0.125|False|True|[""1"",""2""]", file.Rows[1]);
        Assert.Matches(EndRow, file.Rows[2]);
    }

    /// <summary>
    /// The file name starts with the log's given name. In the row, Red and Three become 1 and 3,
    /// the response Red and Four become 1 and 4, and the value mapping turns the colour ints back
    /// into names.
    /// </summary>
    [Fact]
    public void CRMGridTaskLogWritesItsHeaderAndTrial()
    {
        new CRMGridTaskLog("Grid1", new AssessmentInfo("CRM"), ScriptContext).LogCRMGridTrial(2,
            Track(SelectionColor.Red, SelectionNumber.Three, TalkerLanguage.English), Track(SelectionColor.White, SelectionNumber.One, TalkerLanguage.English),
            Track(SelectionColor.Green, SelectionNumber.Eight, TalkerLanguage.Spanish), SelectionColor.Red, SelectionNumber.Four, false, 1.5, 2.75, Parameters, new JsonObject());
        var file = new LogFile();
        Assert.StartsWith("Grid1_", Path.GetFileName(file.Path));
        // RunNumber 5 appears as a one-item array, PushLogs true is a JSON bool unlike the True of
        // row cells, and Delimiter is the JSON string "|".
        Assert.Equal(@"""Trainer""|""1.2""|""player7""|""Lab""|""Pilot""|4|[5]|true|""Grid1""|""|""",
            file.Field("ApplicationName", "ApplicationVersion", "UserName", "Organization", "Study", "BatteryNumber", "RunNumbers", "PushLogs", "LogName", "Delimiter"));
        Assert.Equal(@"{""TargetColor"":{""0"":""Blue"",""1"":""Red"",""2"":""White"",""3"":""Green""},""ResponseColor"":{""0"":""Blue"",""1"":""Red"",""2"":""White"",""3"":""Green""}}", file.Field("ValueMapping"));
        Assert.Equal(@"""CRM Grid""|{""Name"":""CRM""}|{""Script"":""s1""}", file.Field("TaskType", "Assessment", "ScriptContext"));
        Assert.Equal("Trial|TargetColor|TargetNumber|ResponseColor|ResponseNumber|CorrectResponse|PresentationTime|ResponseTime|Parameters|AlgorithmMetaData|TargetInfo|MaskerAInfo|MaskerBInfo", file.Columns("default"));
        Assert.Equal(@"2|1|3|1|4|False|1.5|2.75|{""Level"":2}|{}|{""Color"":""Red"",""Number"":3,""Language"":""English""}|{""Color"":""White"",""Number"":1,""Language"":""English""}|{""Color"":""Green"",""Number"":8,""Language"":""Spanish""}", file.Rows[0]);
    }

    /// <summary>
    /// Each event type has its own layout keyed by the event name. The Trial row writes the Blue
    /// Two track three times as 0 and 2 and the Green Five response as 3 and 5; SolveInput turns
    /// White Six into 2 and 6.
    /// </summary>
    [Fact]
    public void CRMPipesTaskLogWritesEveryEvent()
    {
        var track = Track(SelectionColor.Blue, SelectionNumber.Two, TalkerLanguage.English);
        var log = new CRMPipesTaskLog("Pipes1", new AssessmentInfo("CRM"), ScriptContext);
        log.LogTrial(1, 2, 3, track, track, track, SelectionColor.Green, SelectionNumber.Five, true, 1.5, 2.5, Parameters, new JsonObject());
        log.LogNewGrid(3.5, new JsonArray { 1 }, new JsonArray { true });
        log.LogSolvePressed(4.5, 3);
        log.LogSolveInput(5.5, 1, SelectionColor.White, SelectionNumber.Six);
        log.LogPipesAlgorithmComplete(6.5, new JsonArray { 0.25 });
        log.LogGridComplete(7.5, true);
        var file = new LogFile();
        // The Pipes log shares the CRM Grid task name.
        Assert.Equal(@"""CRM Grid""", file.Field("TaskType"));
        Assert.Equal("EventType|Trial|Grid|GridTrial|TargetColor|TargetNumber|MaskerAColor|MaskerANumber|MaskerBColor|MaskerBNumber|ResponseColor|ResponseNumber|CorrectResponse|PresentationTime|ResponseTime|Parameters|AlgorithmMetaData|TargetInfo|MaskerAInfo|MaskerBInfo", file.Columns("Trial"));
        Assert.Equal("EventType|Timestamp|SolveCount|ResponseColor|ResponseNumber", file.Columns("SolveInput"));
        string info = @"{""Color"":""Blue"",""Number"":2,""Language"":""English""}";
        Assert.Equal($@"Trial|1|2|3|0|2|0|2|0|2|3|5|True|1.5|2.5|{{""Level"":2}}|{{}}|{info}|{info}|{info}", file.Rows[0]);
        Assert.Equal(new[] { "NewGrid|3.5|[1]|[true]", "SolvePressed|4.5|3", "SolveInput|5.5|1|2|6", "AlgorithmComplete|6.5|[0.25]", "GridComplete|7.5|True" }, file.Rows[1..]);
    }

    /// <summary>
    /// The task chosen sets the file name prefix, Backward giving BackwardAction_, and is also
    /// written by name in the first cell.
    /// </summary>
    [Fact]
    public void CorsiActionLogIsNamedAfterItsTask()
    {
        new CorsiActionLog().LogCorsiAction(CorsiTask.Backward, 2, 3, 7, false, 0.5, 1.25);
        var file = new LogFile();
        Assert.StartsWith("BackwardAction_", Path.GetFileName(file.Path));
        Assert.Equal("task|trial|action|button_pressed|time_out|dwell_time|response_time", file.Columns("default"));
        Assert.Equal("Backward|2|3|7|False|0.5|1.25", file.Rows[0]);
    }

    /// <summary>
    /// Here Forward gives the ForwardTrial_ prefix, and both task and stage are written by name;
    /// the sequences stay as the dash-joined text they were given.
    /// </summary>
    [Fact]
    public void CorsiBlockLogIsNamedAfterItsTask()
    {
        new CorsiBlockLog().LogCorsiBlockTrial(CorsiTask.Forward, CorsiStage.Test, 4, "1-5-3", "1-5-2", false, 1, 2.5, 3.5, 4.5);
        var file = new LogFile();
        Assert.StartsWith("ForwardTrial_", Path.GetFileName(file.Path));
        Assert.Equal("task|stage|trial|target_sequence|response_sequence|perfect_answer|clear_count|presentation_time|response_start_time|response_submit_time", file.Columns("default"));
        Assert.Equal("Forward|Test|4|1-5-3|1-5-2|False|1|2.5|3.5|4.5", file.Rows[0]);
    }

    /// <summary>
    /// The stage goes in as its int, Mixed as 2, and the header's value mapping turns 0 to 2 back
    /// into Dogs, Monkeys and Mixed.
    /// </summary>
    [Fact]
    public void DogsAndMonkeysLogWritesTheStageAsItsMappedInt()
    {
        new DogsAndMonkeysLog().LogDogsAndMonkeysTrial(DogsAndMonkeysEngine.Stage.Mixed, 6, true, 1, 0, false, 1.5, 2.25);
        var file = new LogFile();
        Assert.Equal("Stage|Trial|Target|StimPos|ChoicePos|Correct|PresentationTime|ResponseTime", file.Columns("default"));
        Assert.Equal(@"{""Stage"":{""0"":""Dogs"",""1"":""Monkeys"",""2"":""Mixed""}}", file.Field("ValueMapping"));
        Assert.Equal("2|6|True|1|0|False|1.5|2.25", file.Rows[0]);
    }

    /// <summary>
    /// Stage Test is written as 1, and the nav direction -1 keeps its sign.
    /// </summary>
    [Fact]
    public void MatrixReasoningLogWritesAnAction()
    {
        new MatrixReasoningLog().LogMatrixReasoningAction(MatrixReasoningEngine.Stage.Test, 8, 3, 4, -1, 12.5);
        var file = new LogFile();
        Assert.Equal("Stage|ProblemNumber|CurrentResponse|CorrectResponse|NavDirection|Time", file.Columns("default"));
        Assert.Equal(@"{""Stage"":{""0"":""Practice"",""1"":""Test""}}", file.Field("ValueMapping"));
        Assert.Equal("1|8|3|4|-1|12.5", file.Rows[0]);
    }

    /// <summary>
    /// TaskType holds the readable name Custom Selection, and Assessment holds the serialized
    /// assessment info, whose only field is Name.
    /// </summary>
    [Fact]
    public void CustomSelectionTaskLogWritesATrial()
    {
        new CustomSelectionTaskLog("Custom1", new AssessmentInfo("Pick"), ScriptContext).LogCustomSelectionTrial(1, 2.5, 3, Parameters);
        var file = new LogFile();
        Assert.Equal(@"""Custom Selection""|{""Name"":""Pick""}", file.Field("TaskType", "Assessment"));
        Assert.Equal("Trial|SubmissionTime|Response|Parameters", file.Columns("default"));
        Assert.Equal(@"1|2.5|3|{""Level"":2}", file.Rows[0]);
    }

    /// <summary>
    /// The D2 start row carries the stimulus set by name between the time digits and the
    /// parameters; the text d'' is written as given, quotes and all.
    /// </summary>
    [Fact]
    public void D2ActionLogWritesStartActionAndEnd()
    {
        var log = new D2ActionLog();
        log.LogD2ActionStart(D2Engine.StimSet.Symbols, Parameters);
        log.LogD2Action("Running", 1, 2, 3, 4, 0.5, "d''", true, 6.25);
        log.LogD2ActionEnd();
        var file = new LogFile();
        Assert.Equal("Event|stateName|action|row|characterPosition|itemsProcessedSinceLastAction|timeSinceLastSelectionOrRowStart|stimSelected|selectionIsTarget|actionTime", file.Columns("Action"));
        Assert.Matches(@"^Start\|\d+\|Symbols\|\{""Level"":2\}$", file.Rows[0]);
        Assert.Equal("Action|Running|1|2|3|4|0.5|d''|True|6.25", file.Rows[1]);
        Assert.Matches(EndRow, file.Rows[2]);
    }

    /// <summary>
    /// Mirrors the action log: Letters appears by name in the start row, and the float hit accuracy
    /// 0.75 prints without extra digits.
    /// </summary>
    [Fact]
    public void D2LogWritesStartRowAndEnd()
    {
        var log = new D2Log();
        log.LogD2TrialStart(D2Engine.StimSet.Letters, Parameters);
        log.LogD2Row("Running", 1, 46, 10, 2, 1, 30, "dpd", "101", "100", 0.75f, 1.5, 21.5, 20);
        log.LogD2TrialEnd();
        var file = new LogFile();
        Assert.Equal("Event|stateName|row|lastInteractedCharacter|hits|misses|falseAlarms|correctRejections|stimSequence|targetSequence|responses|hitAccuracy|trialStartTime|trialEndTime|processingTime", file.Columns("Trial"));
        Assert.Matches(@"^Start\|\d+\|Letters\|\{""Level"":2\}$", file.Rows[0]);
        Assert.Equal("Trial|Running|1|46|10|2|1|30|dpd|101|100|0.75|1.5|21.5|20", file.Rows[1]);
        Assert.Matches(EndRow, file.Rows[2]);
    }

    /// <summary>
    /// All presentation steps go into one cell as the JSON array [3,5,2], not one cell per step.
    /// </summary>
    [Fact]
    public void DialTaskLogWritesTheStepsAsOneArray()
    {
        new DialTaskLog("Dial1", new AssessmentInfo("Dial"), ScriptContext).LogDialTrial(1, 2.5, new[] { 3, 5, 2 }, Parameters);
        var file = new LogFile();
        Assert.Equal(@"""Dial Task""", file.Field("TaskType"));
        Assert.Equal("Trial|SubmissionTime|PresentationSteps|Parameters", file.Columns("default"));
        Assert.Equal(@"1|2.5|[3,5,2]|{""Level"":2}", file.Rows[0]);
    }

    /// <summary>
    /// TaskType holds the full sentence identification name; targets and responses are int arrays
    /// and response times a double array, each written as one JSON cell.
    /// </summary>
    [Fact]
    public void DichoticSentencesTaskLogWritesATrial()
    {
        new DichoticSentencesTaskLog("DSI1", new AssessmentInfo("DSI"), ScriptContext).LogDichoticSentencesTrial(2, new[] { 1, 4 }, new[] { 1, 3 }, false, 1.5, new[] { 2.25, 3.5 }, Parameters);
        var file = new LogFile();
        Assert.Equal(@"""Dichotic Sentence Identification""", file.Field("TaskType"));
        Assert.Equal("Trial|Targets|Responses|CorrectResponse|PresentationTime|ResponseTimes|Parameters", file.Columns("default"));
        Assert.Equal(@"2|[1,4]|[1,3]|False|1.5|[2.25,3.5]|{""Level"":2}", file.Rows[0]);
    }

    /// <summary>
    /// Three int arrays fill three cells; the input time 4, given as a double, prints as 4 with no
    /// decimal point.
    /// </summary>
    [Fact]
    public void DigitSequenceTaskLogWritesATrial()
    {
        new DigitSequenceTaskLog("Digits1", new AssessmentInfo("Digits"), ScriptContext).LogDigitSequenceTrial(3, new[] { 7, 1 }, new[] { 7, 2 }, new[] { 7, 9, 2 }, false, 1.5, new[] { 2.5, 3.25, 4 }, Parameters);
        var file = new LogFile();
        Assert.Equal(@"""Digit Sequence""", file.Field("TaskType"));
        Assert.Equal("Trial|Targets|Responses|AllInputs|CorrectResponse|PresentationTime|InputTimes|Parameters", file.Columns("default"));
        Assert.Equal(@"3|[7,1]|[7,2]|[7,9,2]|False|1.5|[2.5,3.25,4]|{""Level"":2}", file.Rows[0]);
    }

    /// <summary>
    /// The stroke's events must come out in call order, each stamped with digits, and the Drag
    /// layout adds a p column after x and y.
    /// </summary>
    [Fact]
    public void DrawingTaskLogWritesAStrokeInOrder()
    {
        var log = new DrawingTaskLog();
        log.LogStart(Parameters);
        log.LogDown(1, 2);
        log.LogDrag(3, 4, 0.5);
        // No folder yet means Start, Down and Drag were only held in memory; the Logger makes the
        // folder only when a line is pushed, and then writes the held lines ahead of that line.
        Assert.False(Directory.Exists(Logger.LogDirectory));
        log.LogUp(5, 6);
        log.LogClear();
        log.LogSubmit();
        log.LogEnd();
        var file = new LogFile();
        Assert.Equal("Event|t|x|y|p", file.Columns("Drag"));
        Assert.Matches(StartRow, file.Rows[0]);
        Assert.Matches(@"^Down\|\d+\|1\|2$", file.Rows[1]);
        Assert.Matches(@"^Drag\|\d+\|3\|4\|0.5$", file.Rows[2]);
        Assert.Matches(@"^Up\|\d+\|5\|6$", file.Rows[3]);
        Assert.Matches(@"^Clear\|\d+$", file.Rows[4]);
        Assert.Matches(@"^Submit\|\d+$", file.Rows[5]);
        Assert.Matches(EndRow, file.Rows[6]);
    }

    /// <summary>
    /// Start, one trial and End: the trial row keeps stage, target and response as text, and the
    /// reaction time argument 1 prints as 1.
    /// </summary>
    [Fact]
    public void ER40TrialLogWritesStartTrialAndEnd()
    {
        var log = new ER40TrialLog();
        log.LogER40TrialStart(Parameters);
        log.LogER40Trial("Main", 4, "Happy", "Sad", false, 1.5, 2.5, 1);
        log.LogER40TrialEnd();
        var file = new LogFile();
        Assert.Equal("Event|Stage|Trial|Target|Response|IsCorrect|PresentationTime|ResponseTime|ReactionTime", file.Columns("Trial"));
        Assert.Matches(@"^Start\|\d+\|\{""Level"":2\}$", file.Rows[0]);
        Assert.Equal("Trial|Main|4|Happy|Sad|False|1.5|2.5|1", file.Rows[1]);
        Assert.Matches(EndRow, file.Rows[2]);
    }

    /// <summary>
    /// Same start, trial and end shape as ER40, with a problem type and a switch-trial flag added
    /// to the Trial layout.
    /// </summary>
    [Fact]
    public void FlankerTrialLogWritesStartTrialAndEnd()
    {
        var log = new FlankerTrialLog();
        log.LogFlankerTrialStart(Parameters);
        log.LogFlankerTrial("Main", 5, "Incongruent", "Left", "Right", false, true, 1.5, 2.5, 1);
        log.LogFlankerTrialEnd();
        var file = new LogFile();
        Assert.Equal("Event|Stage|Trial|ProblemType|Target|Response|IsCorrect|IsSwitchTrial|PresentationTime|ResponseTime|ReactionTime", file.Columns("Trial"));
        Assert.Matches(StartRow, file.Rows[0]);
        Assert.Equal("Trial|Main|5|Incongruent|Left|Right|False|True|1.5|2.5|1", file.Rows[1]);
        Assert.Matches(EndRow, file.Rows[2]);
    }

    /// <summary>
    /// The task type comes from the constructor argument, not from the log class: REABX here. The
    /// presentation times arrive as a JsonArray and are written as given.
    /// </summary>
    [Fact]
    public void IntervalTaskLogWritesTheCallersTaskType()
    {
        new IntervalTaskLog("Interval1", TaskType.REABX, new AssessmentInfo("Interval"), ScriptContext).LogIntervalTrial(1, 2, 1, false, new JsonArray { 0.5, 1.5 }, 2.25, Parameters);
        var file = new LogFile();
        Assert.Equal(@"""REABX""", file.Field("TaskType"));
        Assert.Equal("Trial|TargetInterval|ResponseInterval|CorrectResponse|PresentationTimes|ResponseTime|Parameters", file.Columns("default"));
        Assert.Equal(@"1|2|1|False|[0.5,1.5]|2.25|{""Level"":2}", file.Rows[0]);
    }

    /// <summary>
    /// The stage is written as its int, Test as 1, and mapped back in the header, while the keys
    /// pressed land as one JSON array.
    /// </summary>
    [Fact]
    public void LetterNumberTrialLogWritesStartTrialAndEnd()
    {
        var log = new LetterNumberTrialLog();
        log.LogStart(Parameters);
        log.LogLetterNumberSpanTrial(LetterNumberSpanEngine.Stage.Test, 2, "A1B2", "AB", "12", true, 1, 2, 3, 4, 5, 6, 7, new JsonArray { "A" });
        log.LogEnd();
        var file = new LogFile();
        Assert.Equal("Event|Stage|Trial|Sequence|LetterInput|NumberInput|IsCorrect|PresentationStartTime|PresentationEndTime|LetterStartTime|LetterEndTime|NumberStartTime|NumberEndTime|ResponseTime|KeysPressed", file.Columns("Trial"));
        Assert.Matches(StartRow, file.Rows[0]);
        Assert.Equal(@"{""Stage"":{""0"":""Practice"",""1"":""Test""}}", file.Field("ValueMapping"));
        Assert.Equal(@"Trial|1|2|A1B2|AB|12|True|1|2|3|4|5|6|7|[""A""]", file.Rows[1]);
        Assert.Matches(EndRow, file.Rows[2]);
    }

    /// <summary>
    /// The image column joins set and image through GetStimulusName, so SetB and Image2 give
    /// SetB_Image2, while the stimulus type goes in as an int, Lure as 2.
    /// </summary>
    [Fact]
    public void NearTransferLogWritesTheStimulusNameOfItsSetAndImage()
    {
        new NearTransferLog().LogNearTransferTrial(1, 2, 3, true, StimulusType.Lure, NearTransferSet.SetB, StimulusImage.Image2, false, 1.5, 2.5, 3.5);
        var file = new LogFile();
        Assert.Equal("block|trial|n_level|is_correct|stim_type|image|timed_out|presentation_time|response_time|expire_time", file.Columns("default"));
        Assert.Equal(@"{""stim_type"":{""0"":""Target"",""1"":""NonTarget"",""2"":""Lure""}}", file.Field("ValueMapping"));
        Assert.Equal("1|2|3|True|2|SetB_Image2|False|1.5|2.5|3.5", file.Rows[0]);
    }

    /// <summary>
    /// The three bools come out as True, True, False in the order given, and the column list must
    /// match the log's spelling exactly.
    /// </summary>
    [Fact]
    public void OpenIntervalTaskLogWritesATrial()
    {
        new OpenIntervalTaskLog("Open1", new AssessmentInfo("Open"), ScriptContext).LogOpenIntervalTrial(1, true, true, false, 0.5, 1.5, 2.5, Parameters);
        var file = new LogFile();
        Assert.Equal(@"""Open Interval""", file.Field("TaskType"));
        Assert.Equal("Trial|Correct|Responsed|StimulusPresented|TrialStartTime|PresentationTime|ResponseTime|Parameters", file.Columns("default"));
        Assert.Equal(@"1|True|True|False|0.5|1.5|2.5|{""Level"":2}", file.Rows[0]);
    }

    /// <summary>
    /// The answer options text holds commas but stays in one cell, since only the pipe splits
    /// cells.
    /// </summary>
    [Fact]
    public void PasatPlusTaskLogWritesATrial()
    {
        new PasatPlusTaskLog().LogPasatPlusTrial(1, 4, 3, 7, "6,7,8", 1.5, 2.5, 1, true, false);
        var file = new LogFile();
        Assert.Equal("trial_number|current_cue|previous_number|correct_sum|set_of_answer_options|presentation_time|response_time|reaction_time|correctly_answered|timed_out", file.Columns("default"));
        Assert.Equal("1|4|3|7|6,7,8|1.5|2.5|1|True|False", file.Rows[0]);
    }

    /// <summary>
    /// Block and trial lead the row, and the stimulus and response categories go in as plain ints.
    /// </summary>
    [Fact]
    public void REABXTaskLogWritesATrial()
    {
        new REABXTaskLog("REABX1", new AssessmentInfo("ABX"), ScriptContext).LogREABXTrial(2, 3, 1, 0, false, 1.5, 2.5, Parameters);
        var file = new LogFile();
        Assert.Equal(@"""REABX""", file.Field("TaskType"));
        Assert.Equal("Block|Trial|StimulusCategory|ResponseCategory|CorrectResponse|PresentationTime|ResponseTime|Parameters", file.Columns("default"));
        Assert.Equal(@"2|3|1|0|False|1.5|2.5|{""Level"":2}", file.Rows[0]);
    }

    /// <summary>
    /// The words go into one cell with their spaces, and the t column is matched as digits.
    /// </summary>
    [Fact]
    public void ReadingSpeedTaskLogWritesStartTrialAndEnd()
    {
        var log = new ReadingSpeedTaskLog();
        log.LogStart(Parameters);
        log.LogTrial("the quick fox");
        log.LogEnd();
        var file = new LogFile();
        Assert.Equal("Event|t|Words", file.Columns("Trial"));
        Assert.Matches(StartRow, file.Rows[0]);
        Assert.Matches(@"^Trial\|\d+\|the quick fox$", file.Rows[1]);
        Assert.Matches(EndRow, file.Rows[2]);
    }

    /// <summary>
    /// This log's start and end methods lack the Log prefix the others use; the row follows the
    /// Flanker shape with colour and shape columns added.
    /// </summary>
    [Fact]
    public void RuleSwitchTrialLogWritesStartTrialAndEnd()
    {
        var log = new RuleSwitchTrialLog();
        log.RuleSwitchTrialStart(Parameters);
        log.LogRuleSwitchTrial("Mixed", 3, "Color", "Red", "Star", false, "Blue", "Star", true, true, 1.5, 2.5, 1);
        log.RuleSwitchTrialEnd();
        var file = new LogFile();
        Assert.Equal("Event|Stage|Trial|ProblemType|TargetColor|TargetShape|IsCongruent|ResponseColor|ResponseShape|IsCorrect|IsSwitchTrial|PresentationTime|ResponseTime|ReactionTime", file.Columns("Trial"));
        Assert.Matches(StartRow, file.Rows[0]);
        Assert.Equal("Trial|Mixed|3|Color|Red|Star|False|Blue|Star|True|True|1.5|2.5|1", file.Rows[1]);
        Assert.Matches(EndRow, file.Rows[2]);
    }

    /// <summary>
    /// Start carries both the parameters and the second object, and the EnterCircle flag true is
    /// written as 1, not True. Each pattern is anchored and the row count is checked first, so an
    /// extra row or a shortfall fails.
    /// </summary>
    [Fact]
    public void TrailMakingTaskLogWritesEveryEvent()
    {
        var log = new TrailMakingTaskLog();
        log.LogStart(Parameters, new JsonObject { { "Count", 25 } });
        log.LogDown(1, 2);
        log.LogEnterCircle("A", 3, 4, true);
        log.LogExitCircle("A", 5, 6);
        log.LogDrag(7, 8, 0.5);
        log.LogUp(9, 10);
        log.LogErrorHelp();
        log.LogTimeUp();
        log.LogTooManyErrors();
        log.LogRestart();
        log.LogEnd();
        var file = new LogFile();
        Assert.Equal("Event|t|label|x|y|correct", file.Columns("EnterCircle"));
        string[] expected = { @"Start\|\d+\|\{""Level"":2\}\|\{""Count"":25\}", @"Down\|\d+\|1\|2", @"EnterCircle\|\d+\|A\|3\|4\|1", @"ExitCircle\|\d+\|A\|5\|6", @"Drag\|\d+\|7\|8\|0.5",
            @"Up\|\d+\|9\|10", @"ErrorHelp\|\d+", @"TimeUp\|\d+", @"TooManyErrors\|\d+", @"Restart\|\d+", @"End\|\d+" };
        Assert.Equal(expected.Length, file.Rows.Length);
        for (int i = 0; i < expected.Length; i++)
        {
            Assert.Matches("^" + expected[i] + "$", file.Rows[i]);
        }
    }

    /// <summary>
    /// TaskType.YesNo gives the header name Yes/No, which keeps this log apart from the PL log's
    /// Yes/No Task.
    /// </summary>
    [Fact]
    public void YesNoTaskLogWritesATrial()
    {
        new YesNoTaskLog("YesNo1", new AssessmentInfo("YN"), ScriptContext).LogYesNoTrial(1, 0, true, 1.5, 2.5, 3.5, Parameters);
        var file = new LogFile();
        Assert.Equal(@"""Yes/No""|{""Name"":""YN""}", file.Field("TaskType", "Assessment"));
        Assert.Equal("Trial|Response|IsCatch|PresentationTime|ResponseWindowStartTime|ResponseTime|Parameters", file.Columns("default"));
        Assert.Equal(@"1|0|True|1.5|2.5|3.5|{""Level"":2}", file.Rows[0]);
    }

    /// <summary>
    /// PL logs add the calibration Distance and DPI to the header, taken from the values the
    /// constructor set, and name the task with the PL readable name.
    /// </summary>
    [Fact]
    public void ABTaskLogWritesTheCalibrationInItsHeader()
    {
        new PL.ABTaskLog("AB1", new PLAssessmentInfo("AB"), ScriptContext).LogABTrial(1, 0, 1, false, 4, 0.5, 0.1, 0.2, 0.3, 1, 2, 3, 4, Parameters);
        var file = new LogFile();
        Assert.Equal(@"""AB Task""|57.5|96", file.Field("TaskType", "Distance", "DPI"));
        Assert.Equal("Trial|Target|Response|Correct|SpatialFrequency|Contrast|Noise|Dither|Phase|FixationTime|PresentationTime|ResponseTime|FeedbackTime|Parameters", file.Columns("default"));
        Assert.Equal(@"1|0|1|False|4|0.5|0.1|0.2|0.3|1|2|3|4|{""Level"":2}", file.Rows[0]);
    }

    /// <summary>
    /// Same header shape as the AB log but with the Landolt C Task name; Size, Color and
    /// Orientation take the place of spatial frequency, noise, dither and phase.
    /// </summary>
    [Fact]
    public void LandoltCTaskLogWritesATrial()
    {
        new PL.LandoltCTaskLog("Landolt1", new PLAssessmentInfo("LC"), ScriptContext).LogLandoltCTrial(1, 2, 3, false, 0.5, 0.25, 0.75, 90, 1, 2, 3, 4, Parameters);
        var file = new LogFile();
        Assert.Equal(@"""Landolt C Task""|57.5|96", file.Field("TaskType", "Distance", "DPI"));
        Assert.Equal("Trial|Target|Response|Correct|Size|Contrast|Color|Orientation|FixationTime|PresentationTime|ResponseTime|FeedbackTime|Parameters", file.Columns("default"));
        Assert.Equal(@"1|2|3|False|0.5|0.25|0.75|90|1|2|3|4|{""Level"":2}", file.Rows[0]);
    }

    /// <summary>
    /// Nineteen columns, from target position to feedback time, are filled in call order, and the
    /// check compares the whole row at once.
    /// </summary>
    [Fact]
    public void PeripheryTaskLogWritesATrial()
    {
        new PL.PeripheryTaskLog("Periphery1", new PLAssessmentInfo("PR"), ScriptContext).LogPeripheryTrial(1, 2, 3, 4, true, 5, 0.5, 0.1, 0.2, 0.3, 45, 6, 7, 8, 9, 10, 11, 12, Parameters);
        var file = new LogFile();
        Assert.Equal(@"""Periphery Task""|57.5|96", file.Field("TaskType", "Distance", "DPI"));
        Assert.Equal("Trial|TargetPosition|TargetOrientation|ResponseOrientation|Correct|SpatialFrequency|Contrast|Noise|Dither|Phase|Orientation|FixationTime|CueTime|CueHiddenTime|FixationHiddenTime|PresentationTime|ResponseTime|FeedbackTime|Parameters", file.Columns("default"));
        Assert.Equal(@"1|2|3|4|True|5|0.5|0.1|0.2|0.3|45|6|7|8|9|10|11|12|{""Level"":2}", file.Rows[0]);
    }

    /// <summary>
    /// The stimuli array sits just before the parameters, and both are JSON cells.
    /// </summary>
    [Fact]
    public void TLTaskLogWritesATrial()
    {
        new PL.TLTaskLog("TL1", new PLAssessmentInfo("TL"), ScriptContext).LogTLTrial(1, 2, 3, 4, false, 5, 6, 7, 8, 9, 10, 11, new JsonArray { "T" }, Parameters);
        var file = new LogFile();
        Assert.Equal(@"""TL Task""|57.5|96", file.Field("TaskType", "Distance", "DPI"));
        Assert.Equal("Trial|TargetPosition|TargetResponse|Response|Correct|FixationTime|PresentationTime|HiddenTime|MaskTime|MaskHiddenTime|ResponseTime|FeedbackTime|Stimuli|Parameters", file.Columns("default"));
        Assert.Equal(@"1|2|3|4|False|5|6|7|8|9|10|11|[""T""]|{""Level"":2}", file.Rows[0]);
    }

    /// <summary>
    /// PL.YesNoTaskLog names its task Yes/No Task, while the plain YesNoTaskLog writes Yes/No; its
    /// row adds the flanker columns.
    /// </summary>
    [Fact]
    public void PLYesNoTaskLogWritesATrial()
    {
        new PL.YesNoTaskLog("PLYesNo1", new PLAssessmentInfo("YN"), ScriptContext).LogYesNoTrial(1, true, false, false, 2, 0.5, 0.1, 0.2, 0.3, 3, 0.4, 5, 6, 7, 0.6, 0.7, 8, 9, 10, 11, Parameters);
        var file = new LogFile();
        Assert.Equal(@"""Yes/No Task""|57.5|96", file.Field("TaskType", "Distance", "DPI"));
        Assert.Equal("Trial|Target|Response|Correct|SpatialFrequency|Contrast|Noise|Dither|Phase|FlankerSpatialFrequency|FlankerContrast|FlankerSeparation|FlankerAOrientation|FlankerBOrientation|FlankerAPhase|FlankerBPhase|FixationTime|PresentationTime|ResponseTime|FeedbackTime|Parameters", file.Columns("default"));
        Assert.Equal(@"1|True|False|False|2|0.5|0.1|0.2|0.3|3|0.4|5|6|7|0.6|0.7|8|9|10|11|{""Level"":2}", file.Rows[0]);
    }

    /// <summary>
    /// Pod logs take a stage info and a script context but no name; the stage info is serialized
    /// under the Parameters header key, and the task name matches the non-Pod Custom Selection log.
    /// </summary>
    [Fact]
    public void PodCustomSelectionTaskLogWritesItsStageInfo()
    {
        new Pod.PodCustomSelectionTaskLog(new PodCustomSelectionStageInfo("Stage1"), ScriptContext).LogCustomSelectionTrial(1, 2.5, 3, Parameters);
        var file = new LogFile();
        Assert.Equal(@"""Custom Selection""|{""Name"":""Stage1""}|{""Script"":""s1""}", file.Field("TaskType", "Parameters", "ScriptContext"));
        Assert.Equal("Trial|SubmissionTime|Response|Parameters", file.Columns("default"));
        Assert.Equal(@"1|2.5|3|{""Level"":2}", file.Rows[0]);
    }

    /// <summary>
    /// Same stage-info placement as the Pod custom selection log, with the Open Interval columns.
    /// </summary>
    [Fact]
    public void PodOpenIntervalTaskLogWritesItsStageInfo()
    {
        new Pod.PodOpenIntervalTaskLog(new PodOpenIntervalStageInfo("Stage2"), ScriptContext).LogOpenIntervalTrial(1, false, true, true, 0.5, 1.5, 2.5, Parameters);
        var file = new LogFile();
        Assert.Equal(@"""Open Interval""|{""Name"":""Stage2""}", file.Field("TaskType", "Parameters"));
        Assert.Equal("Trial|Correct|Responsed|StimulusPresented|TrialStartTime|PresentationTime|ResponseTime|Parameters", file.Columns("default"));
        Assert.Equal(@"1|False|True|True|0.5|1.5|2.5|{""Level"":2}", file.Rows[0]);
    }

    /// <summary>
    /// The Pod Yes/No log reuses the Yes/No task name and columns; here Response is 1 and IsCatch
    /// is False.
    /// </summary>
    [Fact]
    public void PodYesNoTaskLogWritesItsStageInfo()
    {
        new Pod.PodYesNoTaskLog(new PodYesNoStageInfo("Stage3"), ScriptContext).LogYesNoTrial(1, 1, false, 1.5, 2.5, 3.5, Parameters);
        var file = new LogFile();
        Assert.Equal(@"""Yes/No""|{""Name"":""Stage3""}", file.Field("TaskType", "Parameters"));
        Assert.Equal("Trial|Response|IsCatch|PresentationTime|ResponseWindowStartTime|ResponseTime|Parameters", file.Columns("default"));
        Assert.Equal(@"1|1|False|1.5|2.5|3.5|{""Level"":2}", file.Rows[0]);
    }
}
