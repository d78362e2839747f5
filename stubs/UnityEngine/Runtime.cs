// Stand-in for the Unity engine (UnityEngine): time, touch input, the player log, PlayerPrefs and the application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase { get; internal set; }
    }

    /// <summary>One finger: Began for the frame it is put down, then Stationary; seen once as Ended when lifted, or as Canceled when the system takes it.</summary>
    public static class Input
    {
        private static bool wasDown;
        private static Touch touch;

        public static int touchCount { get; private set; }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchCount)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            return touch;
        }

        internal static void NextFrame(bool down, bool cancelled)
        {
            touchCount = down || wasDown ? 1 : 0;
            touch.phase = down ? (wasDown ? TouchPhase.Stationary : TouchPhase.Began) : (cancelled ? TouchPhase.Canceled : TouchPhase.Ended);
            wasDown = down;
        }
    }

    /// <summary>Writes to Player.log in the data folder, as a player's log does; a new start begins a new log.</summary>
    public static class Debug
    {
        private static StreamWriter log;

        public static void Log(object message) => Write(message);

        public static void LogError(object message) => Write(message);

        private static void Write(object message)
        {
            if (log == null)
            {
                Directory.CreateDirectory(EngineHost.dataFolder);
                log = new StreamWriter(Path.Combine(EngineHost.dataFolder, "Player.log")) { AutoFlush = true };
            }
            log.WriteLine(message);
        }
    }

    /// <summary>Kept in a file in the data folder: read at first use, written by Save and when the player quits.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        private static string FilePath => Path.Combine(EngineHost.dataFolder, "prefs.json");

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)))
                        {
                            values[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetInt32() : (object)pair.Value.GetString();
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void SetString(string key, string value) => Values[key] = value;

        public static void Save()
        {
            Directory.CreateDirectory(EngineHost.dataFolder);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public enum SystemLanguage
    {
        Chinese,
        English,
        Unknown
    }

    public static class Application
    {
        /// <summary>From the machine's locale (LC_ALL, LC_MESSAGES, then LANG).</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string locale = new[] { "LC_ALL", "LC_MESSAGES", "LANG" }.Select(Environment.GetEnvironmentVariable)
                    .FirstOrDefault(v => !string.IsNullOrEmpty(v)) ?? string.Empty;
                if (locale.StartsWith("zh"))
                {
                    return SystemLanguage.Chinese;
                }
                return locale.StartsWith("en") ? SystemLanguage.English : SystemLanguage.Unknown;
            }
        }

        /// <summary>The phone would open the address in its browser; here it is shown on the screen.</summary>
        public static void OpenURL(string url) => EngineHost.Show("url: " + url);
    }

    /// <summary>A portrait phone screen.</summary>
    public static class Screen
    {
        public static int width => 720;

        public static int height => 1280;
    }
}
