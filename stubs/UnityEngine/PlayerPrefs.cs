// Stand-in for UnityEngine.PlayerPrefs: int, float and string values kept in a JSON file (GAME_PREFS or ~/.game_prefs.json).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string filePath;

        public static string FilePath
        {
            get => filePath ??= Environment.GetEnvironmentVariable("GAME_PREFS") is string env && env.Length > 0
                ? env
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game_prefs.json");
            set
            {
                filePath = value;
                values = null;
            }
        }

        /// <summary>
        /// FilePath and Entries are additions here and are not part of Unity's PlayerPrefs.
        /// </summary>
        public static IReadOnlyDictionary<string, object> Entries => Values;

        static Dictionary<string, object> Values => values ??= Load();

        static Dictionary<string, object> Load()
        {
            var d = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return d;
            try
            {
                using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath));
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                {
                    JsonElement v = p.Value;
                    if (v.ValueKind == JsonValueKind.String) d[p.Name] = v.GetString();
                    else if (v.ValueKind == JsonValueKind.Number)
                    {
                        string raw = v.GetRawText();
                        if (raw.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && v.TryGetInt32(out int i)) d[p.Name] = i;
                        else d[p.Name] = v.GetSingle();
                    }
                }
            }
            catch (Exception e) { Debug.LogError("PlayerPrefs file unreadable: " + e.Message); }
            return d;
        }

        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            using var stream = new MemoryStream();
            using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
            {
                w.WriteStartObject();
                foreach (KeyValuePair<string, object> kv in Values)
                {
                    w.WritePropertyName(kv.Key);
                    switch (kv.Value)
                    {
                        case int i: w.WriteNumberValue(i); break;
                        case float f:
                            string s = float.IsFinite(f) ? f.ToString("R", CultureInfo.InvariantCulture) : "0";
                            if (s.IndexOfAny(new[] { '.', 'E' }) < 0) s += ".0";
                            w.WriteRawValue(s);
                            break;
                        default: w.WriteStringValue(kv.Value as string); break;
                    }
                }
                w.WriteEndObject();
            }
            File.WriteAllBytes(FilePath, stream.ToArray());
        }

        /// <summary>
        /// Every Set call rewrites the file at once, whereas Unity keeps changes in memory until
        /// Save is called or the application quits.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }
}
