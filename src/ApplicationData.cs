/// <summary>
/// The application's name and version, written into every log header; the program sets them.
/// </summary>
public static class ApplicationData
{
    public static string Name { get; set; } = "";
    public static string Version { get; set; } = "";
}
