/// <summary>
/// The tasks whose logs write their type into the header.
/// </summary>
public enum TaskType
{
    CRMGrid,
    CustomSelection,
    DialTask,
    DSI,
    DigitSequence,
    OpenInterval,
    REABX,
    YesNo
}

public static class TaskTypeExtensions
{
    /// <summary>
    /// The task's readable name.
    /// </summary>
    public static string ToPresentationName(this TaskType taskType)
    {
        // Each of the eight members has its own case, so the default is reached only by ints cast
        // outside the enum, which print as their number.
        switch (taskType)
        {
            // The CRM Pipes log writes this name too, as the tests show.
            case TaskType.CRMGrid: return "CRM Grid";
            case TaskType.CustomSelection: return "Custom Selection";
            case TaskType.DialTask: return "Dial Task";
            case TaskType.DSI: return "Dichotic Sentence Identification";
            case TaskType.DigitSequence: return "Digit Sequence";
            case TaskType.OpenInterval: return "Open Interval";
            // Kept as the member name; IntervalTaskLog writes it when built with TaskType.REABX.
            case TaskType.REABX: return "REABX";
            case TaskType.YesNo: return "Yes/No";
            default: return taskType.ToString();
        }
    }
}
