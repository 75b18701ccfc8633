// Stand-in for Unity's PlayerPrefs: kept in memory, written on Save to a file in the folder the
// host gives (StandIn.Host.Boot) and read back from it at boot.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        internal static string file;
        static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();

        internal static void Load(string folder)
        {
            if (folder != null) Application.data_folder = folder;
            file = folder == null ? null : Path.Combine(folder, "PlayerPrefs.json");
            values = file != null && File.Exists(file)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file))
                : new Dictionary<string, JsonElement>();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = JsonSerializer.SerializeToElement(value);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = JsonSerializer.SerializeToElement(value);
        }

        /// <summary>
        /// Unity also writes the prefs by itself when the application quits; here they reach the
        /// file only through this call, and never when Load was given no folder.
        /// </summary>
        public static void Save()
        {
            if (file == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }
    }
}
