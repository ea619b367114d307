// Stand-in for the Unity engine's services (not Unity's code): saved settings, resources, time,
// input, screen, application, random, log, and the value types and audio that the scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    // Settings kept in memory, read from and written to the file that the start names.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static void Open(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length < 3) continue;
                string v = parts[2];
                // Each line is key, type tag and value, split on tabs: "i" parses as int, "f" as
                // float in the invariant culture, and any other tag keeps a string. Unity has no
                // Open and keeps its settings in platform storage, not in a file.
                values[parts[0]] = parts[1] == "i" ? int.Parse(v) : parts[1] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
            }
        }

        public static void Save()
        {
            if (file == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                lines.Add(kv.Key + "\t" + type + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(file, lines);
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    public class TextAsset : Object
    {
        public byte[] bytes;
    }

    public static class Resources
    {
        // Reads Resources/NAME.bytes beside the program; null when there is none.
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".bytes");
            // Any type but TextAsset gives null here, unlike Unity, which loads many asset types
            // from Resources.
            if (typeof(T) != typeof(TextAsset) || !File.Exists(file)) return null;
            return new TextAsset { name = path, bytes = File.ReadAllBytes(file) } as T;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float timeScale = 1f;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280 until a test changes them, unlike Unity, where these report the
        /// real screen.
        /// </summary>
        public static int width = 720;
        public static int height = 1280;
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
        public static bool isPlaying { get { return true; } }
        public static void LoadLevel(int level) { Engine.pendingLevel = level; }

        // Ends the start's loop, which then saves the settings.
        public static void Quit() { Engine.quit = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1f, 1f, 1f); } }
        public static Color Lerp(Color x, Color y, float t)
        {
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }
    }

    public class AudioClip : Object { }

    // Plays nothing: a sound played is noted by name for the screen.
    public class AudioSource : Component
    {
        /// <summary>
        /// Does nothing, unlike Unity, which halts playback.
        /// </summary>
        public void Stop() { }
        public void PlayOneShot(AudioClip clip) { Engine.sounds.Add(clip.name); }
    }
}
