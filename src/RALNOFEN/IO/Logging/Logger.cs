using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using LightJson;

namespace RALNOFEN.IO.Logging
{
    /// <summary>
    /// Base of every task log. Each instance writes its own file, opened at its first push: one
    /// JSON header line, then one delimited line per row.
    /// </summary>
    public abstract class Logger
    {
        /// <summary>
        /// Folder the log files go to; the program sets it.
        /// </summary>
        public static string LogDirectory { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "Logs");

        private readonly string applicationName;
        private readonly string applicationVersion;
        private readonly string userName;
        private readonly string organization;
        private readonly string study;
        private readonly int batteryNumber;
        private readonly int[] runNumbers;
        private readonly bool pushLogs;
        private readonly string delimiter;

        private readonly List<string> bufferedLines = new List<string>();
        private string filePath;

        public abstract string Name { get; }

        protected Logger(string applicationName, string applicationVersion, string userName, string organization, string study,
            int batteryNumber, int[] runNumbers, bool pushLogs, string delimiter = "|")
        {
            this.applicationName = applicationName;
            this.applicationVersion = applicationVersion;
            this.userName = userName;
            this.organization = organization;
            this.study = study;
            this.batteryNumber = batteryNumber;
            this.runNumbers = runNumbers;
            this.pushLogs = pushLogs;
            this.delimiter = delimiter;
        }

        /// <summary>
        /// The column list of each row layout, keyed by the row's first value, or "default".
        /// </summary>
        protected abstract JsonObject ConstructColumnMapping();

        /// <summary>
        /// Lookup tables from stored values back to names, keyed by column.
        /// </summary>
        protected abstract JsonObject ConstructValueMapping();

        /// <summary>
        /// Pairs written at the top level of the header.
        /// </summary>
        protected virtual JsonObject ConstructAdditionalHeaders() => new JsonObject();

        /// <summary>
        /// Writes the held lines, then this one.
        /// </summary>
        protected void PushLine(params IConvertible[] values)
        {
            bufferedLines.Add(FormatLine(values));
            if (filePath == null)
            {
                OpenFile();
            }
            File.AppendAllLines(filePath, bufferedLines);
            bufferedLines.Clear();
        }

        /// <summary>
        /// Holds this line until the next PushLine.
        /// </summary>
        protected void PushLineBuffered(params IConvertible[] values)
        {
            bufferedLines.Add(FormatLine(values));
        }

        protected static string JsonValueToString(JsonValue value) => value.ToString();

        private string FormatLine(IConvertible[] values) =>
            string.Join(delimiter, values.Select(value => Convert.ToString(value, CultureInfo.InvariantCulture)));

        private void OpenFile()
        {
            Directory.CreateDirectory(LogDirectory);
            string stem = Path.Combine(LogDirectory, Name + "_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss-fff", CultureInfo.InvariantCulture));
            string path = stem + ".txt";
            for (int copy = 2; File.Exists(path); copy++)
            {
                path = stem + "_" + copy + ".txt";
            }

            JsonObject header = new JsonObject
            {
                { "ApplicationName", applicationName },
                { "ApplicationVersion", applicationVersion },
                { "UserName", userName },
                { "Organization", organization },
                { "Study", study },
                { "BatteryNumber", batteryNumber },
                { "RunNumbers", new JsonArray(runNumbers.Select(run => new JsonValue(run)).ToArray()) },
                { "PushLogs", pushLogs },
                { "LogName", Name },
                { "Delimiter", delimiter },
                { "ColumnMapping", ConstructColumnMapping() },
                { "ValueMapping", ConstructValueMapping() }
            };
            foreach (KeyValuePair<string, JsonValue> pair in ConstructAdditionalHeaders())
            {
                header.Add(pair.Key, pair.Value);
            }
            File.WriteAllText(path, header + Environment.NewLine);
            filePath = path;
        }
    }
}
