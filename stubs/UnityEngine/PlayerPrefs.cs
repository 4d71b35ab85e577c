// Stands in for Unity's PlayerPrefs: ints, floats and strings kept in "PlayerPrefs.json" in Application.persistentDataPath (read on first use, written by Save and at each Set).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store s_Store;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Store Data
        {
            get
            {
                if (s_Store == null)
                {
                    s_Store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                }
                return s_Store;
            }
        }

        private static void Forget(string key)
        {
            Data.Ints.Remove(key);
            Data.Floats.Remove(key);
            Data.Strings.Remove(key);
        }

        public static void SetInt(string key, int value) { Forget(key); Data.Ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Forget(key); Data.Floats[key] = value; Save(); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Data.Ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Data.Floats.TryGetValue(key, out float v) ? v : defaultValue; }
        /// <summary>
        /// There is no SetString, HasKey, DeleteKey or DeleteAll here, though Unity has all of
        /// them, so Strings is filled only from the file and GetString otherwise returns the
        /// default.
        /// </summary>
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Data.Strings.TryGetValue(key, out string v) ? v : defaultValue; }



        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }

        // Read again from the (possibly other) persistentDataPath on next use.
        internal static void ResetState() { s_Store = null; }
    }
}
