// Stands in for Unity's engine: PlayerPrefs, kept in memory and saved to a file in Host.PlayerPrefsFolder.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get { if (values == null) Load(); return values; }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value ?? "";
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() => Values.Clear();

        /// <summary>Writes every value to the file, one object per type.</summary>
        public static void Save()
        {
            var file = new Dictionary<string, Dictionary<string, object>>
            {
                ["int"] = new Dictionary<string, object>(), ["float"] = new Dictionary<string, object>(), ["string"] = new Dictionary<string, object>()
            };
            foreach (var pair in Values)
                file[pair.Value is int ? "int" : pair.Value is float ? "float" : "string"][pair.Key] = pair.Value;
            Directory.CreateDirectory(Host.PlayerPrefsFolder);
            File.WriteAllText(Path.Combine(Host.PlayerPrefsFolder, FileName), JsonSerializer.Serialize(file));
        }

        /// <summary>Reads the file of Host.PlayerPrefsFolder, if there is one.</summary>
        internal static void Load()
        {
            values = new Dictionary<string, object>();
            string path = Path.Combine(Host.PlayerPrefsFolder, FileName);
            if (!File.Exists(path)) return;
            var file = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(File.ReadAllText(path));
            foreach (var pair in file)
                foreach (var entry in pair.Value)
                    values[entry.Key] = pair.Key == "int" ? entry.Value.GetInt32() : pair.Key == "float" ? entry.Value.GetSingle() : (object)entry.Value.GetString();
        }
    }
}
