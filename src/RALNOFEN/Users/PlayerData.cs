namespace RALNOFEN.Users
{
    public static class PlayerData
    {
        /// <summary>
        /// The name the player's logs are written under; the program sets it.
        /// </summary>
        public static string LoggingName { get; set; } = "";
    }
}
