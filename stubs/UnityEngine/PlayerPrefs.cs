// Stand-in for UnityEngine.PlayerPrefs (Unity engine): key/value store saved as JSON under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                var path = FilePath;
                if (values == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        internal static void Forget() { values = null; }

        /// <summary>
        /// Each set writes the file at once; Unity keeps changes in memory until Save is called or
        /// the application quits.
        /// </summary>
        static void Put(string key, JsonElement v) { Values[key] = v; Save(); }

        public static void SetInt(string key, int value) { Put(key, JsonSerializer.SerializeToElement(value)); }
        public static void SetString(string key, string value) { Put(key, JsonSerializer.SerializeToElement(value)); }

        public static int GetInt(string key, int defaultValue)
        {
            JsonElement v; int r;
            return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out r) ? r : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            JsonElement v;
            return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
    }
}
