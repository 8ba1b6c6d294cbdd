using System.IO;
using System.Linq;
using System.Text.Json;
using RALNOFEN.IO.Logging;

/// <summary>
/// Reads back the one log file in the log folder, or the one whose name starts with the given
/// name: its header and its rows.
/// </summary>
public class LogFile
{
    public string Path { get; }
    public JsonElement Header { get; }
    public string[] Rows { get; }

    public LogFile(string name = "")
    {
        Path = Directory.GetFiles(Logger.LogDirectory, name + "*").Single();
        string[] lines = File.ReadAllLines(Path);
        Header = JsonDocument.Parse(lines[0]).RootElement;
        Rows = lines.Skip(1).ToArray();
    }

    /// <summary>
    /// Header entries as their JSON text, joined as a row's values are.
    /// </summary>
    public string Field(params string[] keys) => string.Join("|", keys.Select(key => Header.GetProperty(key).GetRawText()));

    /// <summary>
    /// The column names of one row layout, joined as a row's values are.
    /// </summary>
    public string Columns(string layout) =>
        string.Join("|", Header.GetProperty("ColumnMapping").GetProperty(layout).EnumerateArray().Select(column => column.GetString()));
}
