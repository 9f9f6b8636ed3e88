// Stand-in for the Google Doc connector (SA.GoogleDoc): reads the spreadsheets from CSV files shipped
// in Resources/GoogleDoc/<document>/<worksheet>.csv instead of Google Sheets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SA.Common.Models { }

namespace SA.GoogleDoc
{
    /// <summary>
    /// A start cell such as "A5", read along its row or down its column to the sheet's end.
    /// </summary>
    public class CellRange
    {
        public readonly int Row;
        public readonly int Column;
        public readonly RanageDirection Direction;

        public CellRange(string cell) : this(cell, RanageDirection.Row) { }

        public CellRange(string cell, RanageDirection direction)
        {
            Direction = direction;
            int i = 0, col = 0;
            for (; i < cell.Length && char.IsLetter(cell[i]); i++) col = col * 26 + char.ToUpperInvariant(cell[i]) - 'A' + 1;
            Column = col - 1;
            Row = int.Parse(cell.Substring(i)) - 1;
        }
    }

    public static class API
    {
        static readonly Dictionary<string, List<string[]>> sheets = new Dictionary<string, List<string[]>>();

        public static T[] GetArray<T>(string document, CellRange range, string worksheet)
        {
            var rows = Sheet(document, worksheet);
            IEnumerable<string> cells = range.Direction == RanageDirection.Collumn
                ? rows.Skip(range.Row).Select(r => Cell(r, range.Column))
                : Enumerable.Range(range.Column, Math.Max(0, rows.Max(r => r.Length) - range.Column)).Select(c => Cell(rows[range.Row], c));
            return cells.Select(c => (T)Convert.ChangeType(c, typeof(T))).ToArray();
        }

        static string Cell(string[] row, int column) => column < row.Length ? row[column] : "";

        internal static List<string[]> Sheet(string document, string worksheet)
        {
            var path = Path.Combine(UnityEngine.Resources.Folder, "GoogleDoc", document, worksheet + ".csv");
            if (!sheets.TryGetValue(path, out var rows))
                sheets[path] = rows = File.ReadAllLines(path).Select(ParseLine).ToList();
            return rows;
        }

        // Comma-separated; a double-quoted field may hold commas and doubled quotes.
        static string[] ParseLine(string line)
        {
            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"') { field.Append('"'); i++; }
                else if (c == '"') quoted = !quoted;
                else if (c == ',' && !quoted) { fields.Add(field.ToString()); field.Clear(); }
                else field.Append(c);
            }
            fields.Add(field.ToString());
            return fields.ToArray();
        }
    }

    /// <summary>
    /// Texts from worksheet "Localization" of document "NNS": a header of language codes, then a key
    /// and its texts a row. Gives the English text; an unknown key gives the key itself.
    /// </summary>
    public static class Localization
    {
        public static string GetLocalizedString(string key)
        {
            var rows = API.Sheet("NNS", "Localization");
            int column = Array.IndexOf(rows[0], LangCode.en.ToString());
            var row = rows.Skip(1).FirstOrDefault(r => r[0] == key);
            return row == null || column < 0 || column >= row.Length ? key : row[column];
        }
    }

    public class DocTemplate
    {
        public string Key;
    }

    public class Settings
    {
        public static readonly Settings Instance = new Settings();

        public DocTemplate GetDocByKey(string key) => new DocTemplate { Key = key };
    }
}
