// Stand-in for UnityEngine.PlayerPrefs: kept in memory, read from PlayerPrefs.json in
// Application.persistentDataPath at first use, written there on Save() and at quit.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static partial class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, JsonElement>();
                    if (File.Exists(FilePath))
                        values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) ?? values;
                }
                return values;
            }
        }

        /// <summary>Host side: forget the values in memory, so the next use reads the file again.</summary>
        public static void Reload() => values = null;

        static void Set(string key, object value) => Values[key] = JsonSerializer.SerializeToElement(value);

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? string.Empty);

        /// <summary>
        /// A key stored with SetFloat(2f) is written as the JSON number 2, so GetInt reads it as 2,
        /// and GetFloat likewise reads a key stored with SetInt; Unity instead returns defaultValue
        /// for a key stored as another type.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0)
        {
            if (!Values.TryGetValue(key, out JsonElement e) || e.ValueKind != JsonValueKind.Number) return defaultValue;
            return e.TryGetInt32(out int i) ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            if (!Values.TryGetValue(key, out JsonElement e) || e.ValueKind != JsonValueKind.Number) return defaultValue;
            return e.GetSingle();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            if (!Values.TryGetValue(key, out JsonElement e) || e.ValueKind != JsonValueKind.String) return defaultValue;
            return e.GetString();
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() => Values.Clear();

        public static void Save()
        {
            if (values == null) return;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }
    }
}
