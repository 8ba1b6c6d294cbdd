/// <summary>
/// Letters-or-symbols stimulus set, written by name in D2 start rows.
/// </summary>
public class D2Engine
{
    public enum StimSet
    {
        Letters,
        Symbols
    }
}
