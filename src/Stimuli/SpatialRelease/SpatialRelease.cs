using LightJson;

namespace Stimuli.SpatialRelease
{
    /// <summary>
    /// The CRM call-sign colours.
    /// </summary>
    public enum SelectionColor
    {
        Blue,
        Red,
        White,
        Green
    }

    public enum SelectionNumber
    {
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight
    }

    /// <summary>
    /// MAX marks a track with no talker information.
    /// </summary>
    public enum TalkerLanguage
    {
        English,
        Spanish,
        MAX
    }

    public static class SpatialReleaseExtensions
    {
        /// <summary>
        /// The same int as a cast, so every colour column shares one value mapping.
        /// </summary>
        public static int ToInt(this SelectionColor color) => (int)color;

        /// <summary>
        /// The number itself, 1 to 8.
        /// </summary>
        public static int ToInt(this SelectionNumber number) => (int)number + 1;
    }

    /// <summary>
    /// One talker's track in a CRM trial.
    /// </summary>
    public class SpatialReleaseTrackInfo
    {
        public SelectionColor color;
        public SelectionNumber number;
        public TalkerLanguage language;

        public JsonObject Serialize() => new JsonObject
        {
            { "Color", color.ToString() },
            { "Number", number.ToInt() },
            { "Language", language.ToString() }
        };
    }
}
