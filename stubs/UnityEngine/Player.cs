// Stand-in for the Unity player's services that the scripts call: Time, Input, Screen,
// Application, Debug, PlayerPrefs (kept in a plain file the host names), sounds and textures.
// What a phone would show or play is printed as a line instead.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = Engine.FrameTime;
        public static float timeScale = 1f;
    }

    public enum KeyCode { F = 102 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        // Host side: the keys the player holds and the look axes ("Mouse X", "Mouse Y").
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) held.Add(key);
            else held.Remove(key);
        }
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }

    public enum ScreenOrientation { LandscapeLeft }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        public static int width = 1920, height = 1080, sleepTimeout;
        public static bool lockCursor;
        public static ScreenOrientation orientation;
    }

    public static class Application
    {
        // Host side: set once a script asks to quit.
        public static bool QuitRequested;

        public static void OpenURL(string url) => Console.WriteLine("[open url] " + url);

        public static void Quit()
        {
            Console.WriteLine("[quit]");
            QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("[error] " + message);
        public static void LogException(Exception exception) => Console.WriteLine("[exception] " + exception);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        // Host side: the plain file the prefs are kept in, a line each: int|string, key, value
        // (tab-separated). Without one they live in memory only.
        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t', 3)))
                values[p[1]] = p[0] == "int" ? int.Parse(p[2]) : p[2];
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        public static void Save()
        {
            if (file != null)
                File.WriteAllLines(file, values.Select(p => $"{(p.Value is int ? "int" : "string")}\t{p.Key}\t{p.Value}"));
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            Save();
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("[sound] " + clip.name);
        public void Play() => Console.WriteLine("[music] " + clip.name);
    }

    public class Texture : Object { }
}
