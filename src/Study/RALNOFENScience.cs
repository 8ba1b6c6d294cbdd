namespace Study
{
    /// <summary>
    /// The study settings written into every log header; the program sets them.
    /// </summary>
    public static class RALNOFENScience
    {
        public static string Organization { get; set; } = "";
        public static string Study { get; set; } = "";
        public static bool PushLogs { get; set; }
    }
}
