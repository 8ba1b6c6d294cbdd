/*
 * Assessment info for the PL task logs; it only passes the name to AssessmentInfo.
 */
namespace Stimuli.PL
{
    public class PLAssessmentInfo : AssessmentInfo
    {
        public PLAssessmentInfo(string name) : base(name) { }
    }
}
