// Stand-in for UnityEngine.PlayerPrefs: kept in memory for the life of the process.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's PlayerPrefs also has HasKey, DeleteKey and Save; none of them exist in this stub.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value ?? ""; }
        public static void DeleteAll() { values.Clear(); }
    }
}
