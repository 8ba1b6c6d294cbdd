/// <summary>
/// The battery and run chosen in the settings, written into every log header.
/// </summary>
public static class SettingsMenu
{
    public static int BatteryNumber { get; set; }
    public static int RunNumber { get; set; }
}
