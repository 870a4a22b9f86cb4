// Stand-in for LANRIDORCloud, the LANRIDOR cloud-spreadsheet SDK: sheets are read from local JSON files.
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

public static class LANRIDORCloud
{
    // <dataFolder>/<book>.json holds { "<sheet>": [ { row }, ... ], ... }
    public static string dataFolder = Path.Combine(AppContext.BaseDirectory, "data");

    static readonly JsonSerializerOptions options = new JsonSerializerOptions {
        IncludeFields = true, PropertyNameCaseInsensitive = true, NumberHandling = JsonNumberHandling.AllowReadingFromString };

    // The cloud cannot be reached: a listener is told at once that each local book was loaded from its file.
    public static void AddOnLoadListener(Action<string, bool> listener)
    {
        if (!Directory.Exists(dataFolder)) return;
        foreach (string file in Directory.GetFiles(dataFolder, "*.json")) listener(Path.GetFileNameWithoutExtension(file), false);
    }

    // The sheet's rows, or null when the book or the sheet is absent.
    public static T[] ReadSheet<T>(string book, string sheet)
    {
        if (string.IsNullOrEmpty(book) || sheet == null) return null;
        string path = Path.Combine(dataFolder, book + ".json");
        if (!File.Exists(path)) return null;
        using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
        {
            JsonElement rows;
            if (doc.RootElement.ValueKind != JsonValueKind.Object || !doc.RootElement.TryGetProperty(sheet, out rows)
                || rows.ValueKind != JsonValueKind.Array) return null;
            return rows.Deserialize<T[]>(options);
        }
    }
}

[Serializable]
public class BaseCloudData
{
    public string name;
    public float value;
}
