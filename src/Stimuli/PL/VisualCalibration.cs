namespace Stimuli.PL
{
    /// <summary>
    /// The active screen calibration, which the PL logs write into their headers.
    /// </summary>
    public static class VisualCalibration
    {
        public static double Distance { get; set; }
        public static double DPI { get; set; }

        public static (double distance, double dpi) GetActiveValues() => (Distance, DPI);
    }
}
