// Stand-in for Unity's engine: PlayerPrefs, kept in a plain JSON file. Its path is the environment
// variable UNITY_PLAYERPREFS, else PlayerPrefs.json in the working folder; read at first use,
// written on Save and when the game quits.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Int { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Float { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> String { get; set; } = new Dictionary<string, string>();
        }

        static Dictionary<string, object> values;

        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "PlayerPrefs.json"; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        Store store = JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath));
                        Merge(store.Int);
                        Merge(store.Float);
                        Merge(store.String);
                    }
                }
                return values;
            }
        }

        static void Merge<T>(Dictionary<string, T> saved)
        {
            foreach (var pair in saved)
            {
                values[pair.Key] = pair.Value;
            }
        }

        // A getter of another type than the one stored gives the default, as in Unity.
        static T Get<T>(string key, T defaultValue)
        {
            return Values.TryGetValue(key, out object value) && value is T found ? found : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        public static void Save()
        {
            var store = new Store();
            foreach (var pair in Values)
            {
                if (pair.Value is int i)
                {
                    store.Int[pair.Key] = i;
                }
                else if (pair.Value is float f)
                {
                    store.Float[pair.Key] = f;
                }
                else
                {
                    store.String[pair.Key] = (string)pair.Value;
                }
            }
            File.WriteAllText(FilePath, JsonSerializer.Serialize(store));
        }

        // The host's reset: the file is read again at first use.
        internal static void Clear()
        {
            values = null;
        }
    }
}
