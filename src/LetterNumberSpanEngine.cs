/// <summary>
/// Practice or test stage, logged as 0 or 1 by the letter-number log.
/// </summary>
public class LetterNumberSpanEngine
{
    public enum Stage
    {
        Practice,
        Test
    }
}
