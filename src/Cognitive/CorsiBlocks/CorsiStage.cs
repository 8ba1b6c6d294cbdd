/*
 * Enums for the Corsi task direction and its practice or test stage.
 */
namespace Cognitive.CorsiBlocks {
  public enum CorsiTask {
    Forward,
    Backward
  }

  public enum CorsiStage {
    Practice,
    Test
  }
}
