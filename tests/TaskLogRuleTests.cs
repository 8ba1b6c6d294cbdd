/*
 * Checks rules that hold across the task logs rather than any one log's columns: how files,
 * numbers, nulls, empty arrays, layouts and enum codes come out. As the other part of the partial
 * TaskLogTests class, each test runs with the constructor's fresh log folder and fixed settings
 * and reads its results back through LogFile.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using LightJson;
using RALNOFEN.IO.Logging;
using RALNOFEN.Utility;
using Stimuli;
using Stimuli.PL;
using Stimuli.SpatialRelease;
using Vision;
using Xunit;

/// <summary>
/// The rules that the log classes rest on.
/// </summary>
public partial class TaskLogTests
{
    /// <summary>
    /// A second logger of the same type gets its own file, while the first logger's later push
    /// appends to the file it already opened: a header plus two End rows is 3 lines, and a header
    /// plus one End row is 2.
    /// </summary>
    [Fact]
    public void EachLoggerWritesItsOwnFile()
    {
        var first = new FlankerTrialLog();
        var second = new FlankerTrialLog();
        first.LogFlankerTrialEnd();
        second.LogFlankerTrialEnd();
        first.LogFlankerTrialEnd();
        string[] files = Directory.GetFiles(Logger.LogDirectory);
        Assert.Equal(2, files.Length);
        Assert.Equal(new[] { 2, 3 }, files.Select(path => File.ReadAllLines(path).Length).OrderBy(count => count));
    }

    /// <summary>
    /// Under de-DE a culture-bound conversion would print 0.5 as 0,5, but the row and the header
    /// must keep the dot. The finally restores the thread's culture for later tests.
    /// </summary>
    [Fact]
    public void NumbersAreWrittenInTheInvariantCulture()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            new PL.LandoltCTaskLog("Landolt1", new PLAssessmentInfo("LC"), ScriptContext).LogLandoltCTrial(1, 2, 3, true, 0.5, 1234.25, 0.75, 90, 1, 2, 3, 4, new JsonObject { { "Scale", 1.5 } });
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        var file = new LogFile();
        Assert.Equal("57.5", file.Field("Distance"));
        Assert.Equal(@"1|2|3|True|0.5|1234.25|0.75|90|1|2|3|4|{""Scale"":1.5}", file.Rows[0]);
    }

    /// <summary>
    /// A null script context shows in the header as null, a call without the trailing parameters
    /// ends its row with null, and empty arrays come out as [].
    /// </summary>
    [Fact]
    public void NullParametersAndEmptySequencesAreWrittenAsJson()
    {
        new PL.LandoltCTaskLog("Landolt1", new PLAssessmentInfo("LC"), null).LogLandoltCTrial(1, 2, 3, true, 0.5, 0.25, 0.75, 90, 1, 2, 3, 4);
        new DialTaskLog("Dial1", new AssessmentInfo("Dial"), ScriptContext).LogDialTrial(1, 2.5, new int[0], Parameters);
        new DichoticSentencesTaskLog("DSI1", new AssessmentInfo("DSI"), ScriptContext).LogDichoticSentencesTrial(2, new int[0], new int[0], false, 1.5, new double[0], Parameters);
        var landolt = new LogFile("Landolt1");
        Assert.Equal("null", landolt.Field("ScriptContext"));
        Assert.EndsWith("|4|null", landolt.Rows[0]);
        Assert.Equal(@"1|2.5|[]|{""Level"":2}", new LogFile("Dial1").Rows[0]);
        Assert.Equal(@"2|[]|[]|False|1.5|[]|{""Level"":2}", new LogFile("DSI1").Rows[0]);
    }

    /// <summary>
    /// Logs one object of each spawn kind: first cells run 0 to 4, each row has as many cells as
    /// its layout lists, and no layout or value mapping entry exists for MAX.
    /// </summary>
    [Fact]
    public void SpawnRowsFitTheirColumnsAndMaxIsLeftOut()
    {
        var log = new SpawnLog();
        log.LogSpawnedGabor(1, 1, 1, ObjectType.Target, 0, 0, 1, 1, 1, 1);
        log.LogSpawnedShape(2, 1, 1, 0, 0, 1, 1, true, 3);
        log.LogSpawnedGaussian(3, 1, 1, 0, 0, 1, false);
        log.LogSpawnedNoise(4, 1, 1, 0, 0, 1, 1);
        log.LogSpawnedScratchyNoise(5, 1, 1, 0, 0, 1, 1);
        var file = new LogFile();
        Assert.Equal(new[] { "0", "1", "2", "3", "4" }, file.Rows.Select(row => row.Split('|')[0]));
        foreach (string row in file.Rows)
        {
            Assert.Equal(file.Columns(row.Split('|')[0]).Split('|').Length, row.Split('|').Length);
        }
        Assert.False(file.Header.GetProperty("ColumnMapping").TryGetProperty("5", out _));
        Assert.Equal(@"{""stimulus_type"":{""0"":""Gabor"",""1"":""Shape"",""2"":""Gaussian"",""3"":""Noise"",""4"":""ScratchyNoise""},""type"":{""0"":""Target"",""1"":""Distractor""}}", file.Field("ValueMapping"));

        // Standard error is swapped for a StringWriter so the report GetColumns makes for MAX can
        // be checked; it still returns the eight columns the Gabor layout starts with.
        TextWriter error = Console.Error;
        var reported = new StringWriter();
        Console.SetError(reported);
        try
        {
            Assert.Equal(@"[""stimulus_type"",""id"",""block"",""trial"",""type"",""x"",""y"",""spawn_time""]", StimulusLogType.MAX.GetColumns().ToString());
        }
        finally
        {
            Console.SetError(error);
        }
        Assert.Contains("Unrecognized StimulusLogType: MAX", reported.ToString());
    }

    /// <summary>
    /// Tracks whose language is MAX become placeholder text instead of JSON, yet their colour and
    /// number still go in as ints: Red 1, Seven 7; White 2, Two 2; Green 3, One 1.
    /// </summary>
    [Fact]
    public void PipesTrackWithNoLanguageIsWrittenAsItsPlaceholder()
    {
        new CRMPipesTaskLog("Pipes1", new AssessmentInfo("CRM"), ScriptContext).LogTrial(1, 1, 1,
            Track(SelectionColor.Red, SelectionNumber.Seven, TalkerLanguage.MAX), Track(SelectionColor.White, SelectionNumber.Two, TalkerLanguage.Spanish),
            Track(SelectionColor.Green, SelectionNumber.One, TalkerLanguage.MAX), SelectionColor.Red, SelectionNumber.Seven, true, 1, 2, Parameters, new JsonObject());
        string[] cells = new LogFile().Rows[0].Split('|');
        Assert.Equal(new[] { "1", "7", "2", "2", "3", "1" }, cells[4..10]);
        Assert.Equal(new[] { "No target info available", @"{""Color"":""White"",""Number"":2,""Language"":""Spanish""}", "No masker 2 info available" }, cells[17..]);
    }

    /// <summary>
    /// Colour ints equal the cast; numbers shift by one, so One gives 1 and Eight gives 8.
    /// </summary>
    [Fact]
    public void SelectionColorAndNumberGiveTheIntsTheLogsMapBack()
    {
        foreach (SelectionColor color in Enum.GetValues<SelectionColor>())
        {
            Assert.Equal((int)color, color.ToInt());
        }
        Assert.Equal(Enumerable.Range(1, 8), Enum.GetValues<SelectionNumber>().Select(number => number.ToInt()));
    }

    /// <summary>
    /// skipMax drops only MAX, which otherwise stays last; ToJsonObject keys each prefixed name by
    /// its int as text.
    /// </summary>
    [Fact]
    public void EnumUtilityLeavesOutMaxAndKeysByInt()
    {
        Assert.Equal(new[] { StimulusLogType.Gabor, StimulusLogType.Shape, StimulusLogType.Gaussian, StimulusLogType.Noise, StimulusLogType.ScratchyNoise },
            EnumUtility.ToEnumerable<StimulusLogType>(true));
        Assert.Equal(StimulusLogType.MAX, EnumUtility.ToEnumerable<StimulusLogType>().Last());
        Assert.Equal(@"{""0"":""o.Target"",""1"":""o.Distractor"",""2"":""o.MAX""}", EnumUtility.ToJsonObject<ObjectType>("o.").ToString());
    }
}
