// Stand-in for the Unity engine's services (Time, Debug, Application, PlayerPrefs, JsonUtility,
// WWW, Input). Not Unity: PlayerPrefs live in one JSON file, JsonUtility hands on to
// System.Text.Json, WWW reads a local file at once, and Input is what the host says this frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Fixed at 1/60 s here, unlike Unity, where deltaTime is the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime { get { return 1f / 60f; } }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum SystemLanguage { English, Russian, Ukrainian, Belarusian }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ru": return SystemLanguage.Russian;
                    case "uk": return SystemLanguage.Ukrainian;
                    case "be": return SystemLanguage.Belarusian;
                    // Every culture but these three gives English here, while Unity reports many
                    // more languages.
                    default: return SystemLanguage.English;
                }
            }
        }

        public static void OpenURL(string url)
        {
            // Only prints the URL here, while Unity opens it in the system browser.
            Console.WriteLine("OpenURL " + url);
        }
    }

    /// <summary>Kept in one file, written on every change; FilePath picks the file.</summary>
    public static class PlayerPrefs
    {
        static string path = "PlayerPrefs.json";
        static Dictionary<string, string> values;

        public static string FilePath
        {
            get { return path; }
            set { path = value; values = null; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out string value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            File.WriteAllText(path, JsonSerializer.Serialize(values));
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions fields = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), fields);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, fields);
        }
    }

    public class WWW
    {
        public WWW(string url)
        {
            // Reads a local file at once and is done inside the constructor, unlike Unity's WWW,
            // which loads its URL in the background.
            text = File.ReadAllText(url);
            isDone = true;
        }

        public bool isDone { get; private set; }
        public string text { get; private set; }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>The host sets the mouse and the keys before a frame; the loop ends the frame.</summary>
    public static class Input
    {
        static bool held, heldBefore;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Always empty here, while Unity lists the touches of the current frame.
        /// </summary>
        public static Touch[] touches { get { return new Touch[0]; } }

        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !heldBefore; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && heldBefore; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        public static void SetMouse(bool buttonHeld, Vector3 position)
        {
            held = buttonHeld;
            mousePosition = position;
        }

        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        internal static void EndFrame()
        {
            heldBefore = held;
            keysDown.Clear();
        }

        internal static void Release()
        {
            held = heldBefore = false;
            keysDown.Clear();
        }
    }
}
