// Engine stand-in for Unity's static services: Time, Input, Application, Screen, Debug, PlayerPrefs,
// Resources, JsonUtility, SystemInfo, LayerMask, GUI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
                public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;
        /// <summary>
        /// This is fixed at Unity's default of 0.02 and game code cannot change it here, unlike
        /// Unity, which lets Time.fixedDeltaTime be set.
        /// </summary>
        internal const float fixedDeltaTime = 0.02f;
        internal static bool inFixed;
        static float delta;
        public static float deltaTime => inFixed ? fixedDeltaTime : delta;
        internal static float FrameRate => Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
        internal static void BeginFrame()
        {
            frameCount++;
            // Each frame lasts exactly 1/FrameRate seconds, whatever real time has passed, while
            // Unity measures the real frame time. For example, a targetFrameRate of 60 gives about
            // 0.0167 s, and an unset rate gives 1/30 s.
            unscaledDeltaTime = 1f / FrameRate;
            delta = unscaledDeltaTime * timeScale;
            time += delta;
        }
        internal static void Reset() { time = unscaledDeltaTime = delta = 0; frameCount = 0; timeScale = 1f; }
    }


    // The host sets the mouse state and position for the next frame.
    public static class Input
    {
        static bool hostButton, prevButton, down, up;
        static Vector3 hostPosition;
        public static Vector3 mousePosition => hostPosition;
        /// <summary>
        /// Only button 0 is reported here, so any other button is always false, unlike Unity, which
        /// also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && hostButton;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        /// <summary>Host: the mouse button is pressed (true) or released at this screen position from the next frame on.</summary>
        public static void SetMouse(bool pressed, Vector2 screenPosition) { hostButton = pressed; hostPosition = screenPosition; }
        internal static void BeginFrame() { down = hostButton && !prevButton; up = !hostButton && prevButton; prevButton = hostButton; }
        internal static void Reset() { hostButton = prevButton = down = up = false; hostPosition = Vector3.zero; }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        static string savePath = Path.Combine(Path.GetTempPath(), "GameSave");
        /// <summary>The save folder; setting it (again) reloads PlayerPrefs from its file there.</summary>
        public static string persistentDataPath { get => savePath; set { savePath = value; PlayerPrefs.Reload(); } }
        public static string dataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
        public static int targetFrameRate = -1;
        public static event Action<string, string, LogType> logMessageReceived;
        internal static void Log(string msg, string stack, LogType type) => logMessageReceived?.Invoke(msg, stack, type);
        public static void Quit() => EngineHost.Quit();
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
        public static int sleepTimeout;
    }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class SystemInfo
    {
        public static float batteryLevel => -1f;
    }

    public class Logger { public bool logEnabled = true; }

    public static class Debug
    {
        public static readonly Logger unityLogger = new Logger();
        static void Write(object m, LogType type)
        {
            string s = m?.ToString() ?? "Null";
            if (unityLogger.logEnabled || type == LogType.Exception || type == LogType.Error)
                (type == LogType.Log ? Console.Out : Console.Error).WriteLine(s);
            Application.Log(s, "", type);
        }
        public static void Log(object message) => Write(message, LogType.Log);
        public static void LogError(object message) => Write(message, LogType.Error);
        public static void LogException(Exception e) => Write(e.ToString(), LogType.Exception);
    }

    // Key/value store kept in a file in Application.persistentDataPath, so a second start finds the first one's save.
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static bool dirty;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
                return values;
            }
        }
        internal static void Reload() { values = null; dirty = false; }
        internal static void Flush() { if (dirty) Save(); }
        static void Set(string key, object v) { Values[key] = JsonSerializer.SerializeToElement(v); dirty = true; }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int i) ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() { Values.Clear(); dirty = true; }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
            dirty = false;
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// IncludeFields fills public fields only, so a private field marked SerializeField stays
        /// unset, unlike Unity's JsonUtility, which fills such fields too.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    // Loads <dataPath>/Resources/<path>.*: .json/.txt a TextAsset, .png a Texture2D. With no file a typed
    // load gives a blank object of that type and an untyped one a blank prefab GameObject.
    public static class Resources
    {
        static string FindFile(string path)
        {
            string full = Path.Combine(Application.dataPath, "Resources", path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, file + ".*").OrderBy(f => f).FirstOrDefault();
        }
        static Object LoadFile(string file, string name)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            // An image file becomes a blank 2x2 Texture2D named after the path, and the file
            // itself is never read, unlike Unity, which loads the image's pixels.
            if (ext == ".png" || ext == ".jpg") return new Texture2D(2, 2) { name = name };
            return new TextAsset(File.ReadAllText(file)) { name = name };
        }
        public static Object Load(string path)
        {
            string name = path.Replace('\\', '/').Split('/').Last();
            string file = FindFile(path);
            if (file != null) return LoadFile(file, name);
            return new GameObject(name, false);
        }
        public static Object Load(string path, Type type)
        {
            string name = path.Replace('\\', '/').Split('/').Last();
            string file = FindFile(path);
            if (file != null) { var o = LoadFile(file, name); if (type.IsInstanceOfType(o)) return o; if (type == typeof(TextAsset)) return null; }
            if (type == typeof(TextAsset)) return null;
            if (type == typeof(GameObject) || type == typeof(Object)) return new GameObject(name, false);
            if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(2, 2) { name = name }, new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f), name);
            var blank = (Object)Activator.CreateInstance(type, true);
            blank.name = name;
            return blank;
        }
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true, progress = 1f };
    }

    public struct LayerMask
    {
        public int value;
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Game" };
        public static int NameToLayer(string name) => Array.IndexOf(names, name);
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    // GUI.Button returns true on the frame the host clicked that label.
    public static class GUI
    {
        static readonly HashSet<string> clicked = new HashSet<string>();
        /// <summary>Host: clicks the GUI button with this label during the next OnGUI.</summary>
        public static void Click(string label) => clicked.Add(label);
        public static bool Button(Rect position, string text) => clicked.Contains(text);
        internal static void EndFrame() => clicked.Clear();
        internal static void Reset() => clicked.Clear();
    }
}
