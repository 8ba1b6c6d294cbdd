/*
 * Stage enum; the Dogs and Monkeys log writes its ints and maps them back.
 */
namespace Cognitive.DogsAndMonkeys {
  public class DogsAndMonkeysEngine {
    public enum Stage {
      Dogs,
      Monkeys,
      Mixed
    }
  }
}
