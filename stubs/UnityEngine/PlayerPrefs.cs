// Stand-in for UnityEngine's PlayerPrefs (Unity engine, not rebuilt): in-memory key store saved as playerprefs.json in persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static readonly object s_Lock = new object();
        private static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { WriteIndented = true, NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };
        private static Store s_Store;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        // Loaded from playerprefs.json on first use after start or EngineLoop.Reset.
        private static Store Data
        {
            get
            {
                try
                {
                    s_Store = s_Store ?? (File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), s_Options) : null);
                }
                catch (Exception e) when (e is JsonException || e is IOException)
                {
                    Debug.LogWarning("PlayerPrefs: could not read " + FilePath + ": " + e.Message);
                }
                return s_Store = s_Store ?? new Store();
            }
        }

        private static T Get<T>(Func<Store, Dictionary<string, T>> table, string key, T defaultValue)
        {
            lock (s_Lock)
            {
                return table(Data).TryGetValue(key, out T value) ? value : defaultValue;
            }
        }

        private static void Set<T>(Func<Store, Dictionary<string, T>> table, string key, T value)
        {
            lock (s_Lock)
            {
                DeleteKey(key);
                table(Data)[key] = value;
            }
        }

        public static void SetFloat(string key, float value) => Set(s => s.floats, key, value);
        public static void SetString(string key, string value) => Set(s => s.strings, key, value);
        public static string GetString(string key, string defaultValue = "") => Get(s => s.strings, key, defaultValue);

        public static bool HasKey(string key)
        {
            lock (s_Lock)
            {
                return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);
            }
        }

        public static void DeleteKey(string key)
        {
            lock (s_Lock)
            {
                Data.ints.Remove(key);
                Data.floats.Remove(key);
                Data.strings.Remove(key);
            }
        }

        public static void Save()
        {
            lock (s_Lock)
            {
                if (s_Store != null)
                {
                    File.WriteAllText(FilePath + ".tmp", JsonSerializer.Serialize(s_Store, s_Options));
                    File.Move(FilePath + ".tmp", FilePath, true);
                }
            }
        }

        internal static void DropCache()
        {
            lock (s_Lock)
            {
                s_Store = null;
            }
        }
    }
}
