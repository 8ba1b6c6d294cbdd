/*
 * Stage infos for the three Pod task logs; each only passes its name to AssessmentInfo, and the
 * tests find it serialized under the Parameters header key.
 */
namespace Stimuli.Pod
{
    public class PodCustomSelectionStageInfo : AssessmentInfo
    {
        public PodCustomSelectionStageInfo(string name) : base(name) { }
    }

    public class PodOpenIntervalStageInfo : AssessmentInfo
    {
        public PodOpenIntervalStageInfo(string name) : base(name) { }
    }

    public class PodYesNoStageInfo : AssessmentInfo
    {
        public PodYesNoStageInfo(string name) : base(name) { }
    }
}
