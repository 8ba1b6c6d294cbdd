// Stand-in for the LightJson library, which the NuGet registry here does not serve. It holds only
// what the log classes and the Logger call, written from those callers: objects, arrays and values
// that print themselves as compact JSON text.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace LightJson
{
    /// <summary>
    /// One JSON value: null, a bool, a number, a string, an object or an array.
    /// </summary>
    public struct JsonValue
    {
        private readonly object value;

        public JsonValue(double value)
        {
            this.value = value;
        }

        private JsonValue(object value)
        {
            this.value = value;
        }

        public static implicit operator JsonValue(bool value) => new JsonValue((object)value);
        public static implicit operator JsonValue(double value) => new JsonValue(value);
        public static implicit operator JsonValue(string value) => new JsonValue((object)value);
        public static implicit operator JsonValue(JsonObject value) => new JsonValue((object)value);
        public static implicit operator JsonValue(JsonArray value) => new JsonValue((object)value);

        public override string ToString()
        {
            switch (value)
            {
                case null:
                    return "null";
                case bool flag:
                    return flag ? "true" : "false";
                case double number:
                    return number.ToString("R", CultureInfo.InvariantCulture);
                case string text:
                    return Quote(text);
                default:
                    return value.ToString();
            }
        }

        internal static string Quote(string text)
        {
            var builder = new StringBuilder("\"");
            foreach (char c in text)
            {
                if (c == '"' || c == '\\')
                {
                    builder.Append('\\').Append(c);
                }
                else if (c < ' ')
                {
                    builder.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                }
                else
                {
                    builder.Append(c);
                }
            }
            return builder.Append('"').ToString();
        }
    }

    /// <summary>
    /// A JSON object whose pairs keep the order they were added in.
    /// </summary>
    public class JsonObject : IEnumerable<KeyValuePair<string, JsonValue>>
    {
        private readonly List<KeyValuePair<string, JsonValue>> pairs = new List<KeyValuePair<string, JsonValue>>();

        public void Add(string key, JsonValue value)
        {
            pairs.Add(new KeyValuePair<string, JsonValue>(key, value));
        }

        public IEnumerator<KeyValuePair<string, JsonValue>> GetEnumerator() => pairs.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() =>
            "{" + string.Join(",", pairs.Select(pair => JsonValue.Quote(pair.Key) + ":" + pair.Value)) + "}";
    }

    /// <summary>
    /// A JSON array.
    /// </summary>
    public class JsonArray : IEnumerable<JsonValue>
    {
        private readonly List<JsonValue> items = new List<JsonValue>();

        public JsonArray()
        {
        }

        public JsonArray(params JsonValue[] values)
        {
            items.AddRange(values);
        }

        public void Add(JsonValue value)
        {
            items.Add(value);
        }

        public IEnumerator<JsonValue> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() => "[" + string.Join(",", items) + "]";
    }
}
