// Stand-in for the Unity engine (not the engine itself): application, time, input, saved
// preferences, resources and logging. Fields the engine reads from the device are set by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android }

    public enum SystemLanguage
    {
        Belarusian, Catalan, Chinese, ChineseSimplified, ChineseTraditional, English, French, German,
        Italian, Japanese, Korean, Polish, Portuguese, Russian, Spanish, Unknown
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static RuntimePlatform platform;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static string productName = "";
        public static string companyName = "";
        /// <summary>Host side: every URL that OpenURL was given.</summary>
        public static readonly List<string> openedURLs = new List<string>();

        public static int loadedLevel { get; internal set; }

        internal static void Reset()
        {
            loadedLevel = 0;
            targetFrameRate = 0;
            platform = RuntimePlatform.LinuxPlayer;
            systemLanguage = SystemLanguage.English;
            productName = "";
            companyName = "";
            openedURLs.Clear();
        }

        public static void LoadLevel(int index) { Engine.loads.Add((index, false)); }
        public static void LoadLevel(string name) { Engine.loads.Add((name, false)); }
        public static void LoadLevelAdditive(string name) { Engine.loads.Add((name, true)); }

        /// <summary>
        /// This stub opens nothing, unlike Unity, which opens the URL in the browser; here it is
        /// only logged and recorded.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
            openedURLs.Add(url);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        /// <summary>Scaled game time since the start.</summary>
        public static float time { get; private set; }

        internal static void Advance(float step)
        {
            // Each frame here advances time by a fixed 0.02 seconds times timeScale, whereas in
            // Unity deltaTime follows the real length of the frame.
            deltaTime = step * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1;
            deltaTime = 0;
            time = 0;
        }
    }

    public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, Escape }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public int fingerId;
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch[] touches = new Touch[0];

        public static float GetAxisRaw(string axisName)
        {
            // An axis that was never set gives 0 in this stub, unlike Unity, which throws for an
            // axis not defined in its input settings.
            return axes.TryGetValue(axisName, out float v) ? v : 0;
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        /// <summary>Host side: a key goes down and stays held.</summary>
        public static void HoldKey(KeyCode key) { held.Add(key); }

        /// <summary>Host side: a held key comes up; GetKeyUp is true during the next frame.</summary>
        public static void ReleaseKey(KeyCode key)
        {
            held.Remove(key);
            released.Add(key);
        }

        /// <summary>Host side: the raw axis value until it is set again.</summary>
        public static void SetAxisRaw(string axisName, float value) { axes[axisName] = value; }

        /// <summary>Host side: the touches of the next frame.</summary>
        public static void SetTouches(params Touch[] frameTouches) { touches = frameTouches; }

        internal static void EndFrame()
        {
            released.Clear();
            touches = new Touch[0];
        }

        internal static void Reset()
        {
            held.Clear();
            axes.Clear();
            EndFrame();
        }
    }

    /// <summary>
    /// In this stub values live only in memory for the life of the process and only ints are kept,
    /// unlike Unity, which keeps its PlayerPrefs between runs.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static bool HasKey(string key) { return ints.ContainsKey(key); }
        public static int GetInt(string key) { return ints.TryGetValue(key, out int v) ? v : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return assets.TryGetValue(path, out Object o) ? o : null;
        }

        /// <summary>Host side: what Load returns for that path.</summary>
        public static void Add(string path, Object asset) { assets[path] = asset; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}
