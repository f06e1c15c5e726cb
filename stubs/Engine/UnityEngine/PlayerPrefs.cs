// Stand-in for UnityEngine's PlayerPrefs: typed keys kept in a JSON file (FilePath), loaded lazily, saved on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public static string FilePath { get; set; } = "playerprefs.json";

        sealed class Store
        {
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
        }

        static Store store;
        static string loadedFrom;

        static Store Prefs
        {
            get
            {
                string path = Path.GetFullPath(FilePath);
                if (store == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) ?? new Store() : new Store();
                }
                return store;
            }
        }

        internal static void Unload() { store = null; }

        public static void Save() { File.WriteAllText(Path.GetFullPath(FilePath), JsonSerializer.Serialize(Prefs)); }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; return Prefs.strings.TryGetValue(key, out v) ? v : defaultValue; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { int v; return Prefs.ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { float v; return Prefs.floats.TryGetValue(key, out v) ? v : defaultValue; }

        /// <summary>
        /// Each Set writes the whole file at once, whereas Unity keeps changes in memory until Save
        /// or quit.
        /// </summary>
        public static void SetString(string key, string value) { Remove(key); Prefs.strings[key] = value; Save(); }
        public static void SetInt(string key, int value) { Remove(key); Prefs.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); Prefs.floats[key] = value; Save(); }

        public static bool HasKey(string key)
        {
            return Prefs.strings.ContainsKey(key) || Prefs.ints.ContainsKey(key) || Prefs.floats.ContainsKey(key);
        }

        public static void DeleteKey(string key) { Remove(key); Save(); }

        static void Remove(string key)
        {
            Prefs.strings.Remove(key);
            Prefs.ints.Remove(key);
            Prefs.floats.Remove(key);
        }
    }
}
