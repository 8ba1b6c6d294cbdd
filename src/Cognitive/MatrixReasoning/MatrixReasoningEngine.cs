/*
 * Practice and test stages, logged as 0 and 1 with a name mapping.
 */
namespace Cognitive.MatrixReasoning {
  public class MatrixReasoningEngine {
    public enum Stage {
      Practice,
      Test
    }
  }
}
