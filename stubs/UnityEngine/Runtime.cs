// Stand-in for UnityEngine's Time, Random, Debug, Application, PlayerPrefs, Input, Screen and KeyCode.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Clocks move only when the host calls BeginFrame, so they stand still between steps.
    /// Elsewhere, fixed values and console output take the place of Unity's platform services.
    /// </summary>
    public static class Time
    {
        static float fixedStep = 0.02f;
        internal static bool inFixedUpdate;

        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float unscaledTime { get { return realtimeSinceStartup; } }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeSinceLevelLoad { get { return time; } }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Inside a fixed update this gives the current deltaTime, not the set step that Unity
        /// gives.
        /// </summary>
        public static float fixedDeltaTime { get { return inFixedUpdate ? deltaTime : fixedStep; } set { fixedStep = value; } }

        internal static void Reset()
        {
            time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedStep = 0.02f;
        }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            realtimeSinceStartup += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 0, so unlike Unity every run repeats the same sequence until InitState is
        /// called.
        /// </summary>
        static System.Random rng = new System.Random(0);
        static int m_seed;

        public static int seed { get { return m_seed; } set { InitState(value); } }
        public static void InitState(int seed) { m_seed = seed; rng = new System.Random(seed); }

        public static float value { get { return (float)rng.NextDouble(); } }
        public static float Range(float min, float max) { return min + (max - min) * (float)rng.NextDouble(); }
        // The int form excludes max, as Unity's does.
        public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
        public static Vector2 insideUnitCircle
        {
            get { float a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(value); return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r); }
        }
        public static Vector3 onUnitSphere
        {
            get { float z = Range(-1f, 1f), a = Range(0f, 2f * Mathf.PI), r = Mathf.Sqrt(1f - z * z); return new Vector3(r * Mathf.Cos(a), r * Mathf.Sin(a), z); }
        }
        public static Vector3 insideUnitSphere { get { return onUnitSphere * (float)Math.Pow(value, 1.0 / 3.0); } }
    }

    public static class Debug
    {
        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
        public static void Log(object message) { Console.Out.WriteLine("[Log] " + Text(message)); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Console.Out.WriteLine("[Warning] " + Text(message)); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.Out.WriteLine("[Error] " + Text(message)); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Console.Out.WriteLine("[Exception] " + exception); }
        /// <summary>
        /// These do nothing, where Unity draws in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        internal static bool quitCalled;
        public static string persistentDataPath { get; internal set; } = Path.Combine(AppContext.BaseDirectory, "persistent");
        public static string streamingAssetsPath { get; internal set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        /// <summary>
        /// Always Android, a mobile player, playing and on a local network, whatever the real
        /// machine.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return true; } }
        public static bool isPlaying { get { return true; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        /// <summary>
        /// Only sets a flag for the host; Unity would close the player.
        /// </summary>
        public static void Quit() { quitCalled = true; }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    // Kept in persistentDataPath/PlayerPrefs.txt, one "type|key|value" line each (escaped), written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Load()
        {
            data = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            foreach (var line in File.ReadAllLines(FilePath))
            {
                var p = line.Split('|');
                if (p.Length != 3) continue;
                string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                if (p[0] == "i") data[key] = int.Parse(v, CultureInfo.InvariantCulture);
                else if (p[0] == "f") data[key] = float.Parse(v, CultureInfo.InvariantCulture);
                else data[key] = v;
            }
        }
        static Dictionary<string, object> Data { get { if (data == null) Load(); return data; } }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var kv in Data)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                lines.Add(type + "|" + Uri.EscapeDataString(kv.Key) + "|" + Uri.EscapeDataString(v));
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, lines);
        }
        /// <summary>
        /// Every change rewrites the whole file at once, whereas Unity keeps changes in memory
        /// until Save.
        /// </summary>
        static void Set(string key, object value) { Data[key] = value; Save(); }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Data.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
        public static void DeleteAll() { Data.Clear(); Save(); }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();   // pressed by the host for the next frame
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        internal static void BeginFrame() { down = pressed; pressed = new HashSet<KeyCode>(); }
        internal static void EndFrame() { down.Clear(); }
        internal static void Reset() { pressed.Clear(); down.Clear(); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// Held keys are not tracked: this is true only in the frame a press arrives, unlike Unity.
        /// </summary>
        public static bool GetKey(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// Releases, mouse, touch and axes are never reported here.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool anyKeyDown { get { return down.Count > 0; } }
        public static bool anyKey { get { return down.Count > 0; } }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }
        public static float GetAxis(string axisName) { return 0f; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Home = 278, End = 279,
        Menu = 319, Mouse0 = 323, Mouse1 = 324
    }

    public sealed class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
    public static class Screen
    {
        public static int width { get; set; } = 960;
        public static int height { get; set; } = 640;
        public static float dpi { get { return 160f; } }
        public static int sleepTimeout { get; set; }
    }
}
