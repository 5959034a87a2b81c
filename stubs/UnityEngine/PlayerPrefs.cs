// Stand-in for Unity's UnityEngine (saved settings and the application): PlayerPrefs kept in
// memory and written as JSON to Application.persistentDataPath/PlayerPrefs.txt on Save (read back
// on first use); Application's data folder, network reachability and OpenURL (printed: the
// browser is a host).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>A folder the host sets (tests use a fresh temporary one).</summary>
        public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "persistent");
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>The app's package name (a placeholder: the game's real one is set in its build settings).</summary>
        public static string identifier { get; set; } = "com.example.game";
        public static void OpenURL(string url) => Host.Print("open url: " + url);
    }

    /// <summary>Each value is kept with its kind ("i:", "s:"); a Get of another kind gives the default.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> data;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Data
        {
            get
            {
                if (data != null)
                    return data;
                data = new Dictionary<string, string>();
                try
                {
                    if (File.Exists(FilePath))
                        data = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? data;
                }
                catch (JsonException)
                {
                    Debug.LogWarning("PlayerPrefs: unreadable " + FilePath + ", starting empty");
                }
                return data;
            }
        }

        /// <summary>Forgets the values in memory: the next use reads the file again (Host.Reset).</summary>
        internal static void Unload() => data = null;

        static string Get(string key, char kind) =>
            key != null && Data.TryGetValue(key, out string v) && v.Length >= 2 && v[0] == kind && v[1] == ':' ? v.Substring(2) : null;

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) =>
            int.TryParse(Get(key, 'i'), NumberStyles.Integer, CultureInfo.InvariantCulture, out int r) ? r : defaultValue;
        public static void SetInt(string key, int value) => Data[key] = "i:" + value.ToString(CultureInfo.InvariantCulture);

        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, 's') ?? defaultValue;
        public static void SetString(string key, string value) => Data[key] = "s:" + value;

        /// <summary>Writes every value to the file, making the folder if needed.</summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
