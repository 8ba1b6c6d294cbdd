using System;

namespace RALNOFEN.Utility
{
    public static class Epoch
    {
        /// <summary>
        /// Milliseconds since the Unix epoch, now.
        /// </summary>
        public static long Time => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}
