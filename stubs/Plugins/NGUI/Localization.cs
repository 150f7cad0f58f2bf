// Stand-in for the NGUI plug-in: Localization, texts by key from the CSV TextAsset "Localization".
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    private static string _language;
    private static Dictionary<string, string> _table;

    public static string language
    {
        get { return _language; }
        set
        {
            if (_language == value) return;
            _language = value;
            _table = null;
        }
    }

    // A missing key (or a missing file) gives the key itself.
    public static string Get(string key)
    {
        if (_table == null) _table = Load();
        string text;
        return _table != null && key != null && _table.TryGetValue(key, out text) ? text : key;
    }

    // Header "KEY,<language>,...": the column of the current language (else the first one).
    private static Dictionary<string, string> Load()
    {
        var asset = Resources.Load<TextAsset>("Localization");
        if (asset == null) return null;
        var rows = ParseCsv(asset.text);
        if (rows.Count == 0) return null;
        int column = rows[0].IndexOf(_language);
        if (column < 1) column = 1;
        var table = new Dictionary<string, string>();
        for (int i = 1; i < rows.Count; i++)
        {
            var row = rows[i];
            if (row.Count > column && row[0].Length > 0) table[row[0]] = row[column];
        }
        return table;
    }

    // Fields may be quoted ("" inside quotes is one quote; quoted fields may hold commas and newlines).
    private static List<List<string>> ParseCsv(string text)
    {
        var rows = new List<List<string>>();
        var row = new List<string>();
        var field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (quoted)
            {
                if (c != '"') field.Append(c);
                else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
                else quoted = false;
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { row.Add(field.ToString()); field.Clear(); }
            else if (c == '\n')
            {
                row.Add(field.ToString());
                field.Clear();
                rows.Add(row);
                row = new List<string>();
            }
            else if (c != '\r' && c != '\uFEFF') field.Append(c);
        }
        if (field.Length > 0 || row.Count > 0)
        {
            row.Add(field.ToString());
            rows.Add(row);
        }
        return rows;
    }
}
