// Stand-in for Unity's engine: PlayerPrefs kept in a JSON file ({"ints":{},"floats":{},"strings":{}}), written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        /// <summary>Default: env var UNITY_PLAYERPREFS, else "PlayerPrefs.json" in the current directory.</summary>
        public static string filePath = System.Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "PlayerPrefs.json";

        /// <summary>Re-reads filePath (empty prefs when the file is missing).</summary>
        public static void Reload()
        {
            store = File.Exists(filePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(filePath)) : new Store();
        }

        static Store S { get { if (store == null) Reload(); return store; } }

        // A key holds one type; reading it as another type gives the default, as in Unity.
        public static int GetInt(string key, int defaultValue = 0) { int v; return S.ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { float v; return S.floats.TryGetValue(key, out v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { string v; return S.strings.TryGetValue(key, out v) ? v : defaultValue; }

        public static void SetInt(string key, int value) { Remove(key); S.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); S.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); S.strings[key] = value; Save(); }

        public static void DeleteAll() { store = new Store(); Save(); }

        public static void Save() { File.WriteAllText(filePath, JsonSerializer.Serialize(S, new JsonSerializerOptions { WriteIndented = true })); }

        static void Remove(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); }
    }
}
