using LightJson;

namespace Stimuli
{
    /// <summary>
    /// The assessment a task runs under, written into its log's header.
    /// </summary>
    public class AssessmentInfo
    {
        private readonly string name;

        public AssessmentInfo(string name)
        {
            this.name = name;
        }

        public JsonObject Serialize() => new JsonObject
        {
            { "Name", name }
        };
    }
}
