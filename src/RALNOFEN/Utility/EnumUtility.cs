using System;
using System.Collections.Generic;
using System.Linq;
using LightJson;

namespace RALNOFEN.Utility
{
    public static class EnumUtility
    {
        /// <summary>
        /// The enum's values in order, leaving out the member named MAX when asked.
        /// </summary>
        public static IEnumerable<T> ToEnumerable<T>(bool skipMax = false) where T : struct, Enum =>
            Enum.GetValues<T>().Where(value => !skipMax || value.ToString() != "MAX");

        /// <summary>
        /// Maps each value's integer, as text, to the prefix followed by its name.
        /// </summary>
        public static JsonObject ToJsonObject<T>(string prefix = "", bool skipMax = false) where T : struct, Enum
        {
            JsonObject mapping = new JsonObject();
            foreach (T value in ToEnumerable<T>(skipMax))
            {
                mapping.Add(Convert.ToInt32(value).ToString(), prefix + value);
            }
            return mapping;
        }
    }
}
