/*
 * Lists the five PL tasks and gives each one the readable name that the matching PL task log
 * writes as its TaskType header value; LandoltCTask, for one, becomes "Landolt C Task".
 */
namespace Stimuli.PL
{
    /// <summary>
    /// The perceptual-learning tasks.
    /// </summary>
    public enum PLTaskType
    {
        ABTask,
        LandoltCTask,
        PeripheryTask,
        TLTask,
        YesNoTask
    }

    public static class PLTaskTypeExtensions
    {
        /// <summary>
        /// The task's readable name.
        /// </summary>
        public static string ToPresentationName(this PLTaskType taskType)
        {
            switch (taskType)
            {
                case PLTaskType.ABTask: return "AB Task";
                case PLTaskType.LandoltCTask: return "Landolt C Task";
                case PLTaskType.PeripheryTask: return "Periphery Task";
                case PLTaskType.TLTask: return "TL Task";
                case PLTaskType.YesNoTask: return "Yes/No Task";
                // Reached only by values cast from ints outside the five members, which print as
                // their number.
                default: return taskType.ToString();
            }
        }
    }
}
