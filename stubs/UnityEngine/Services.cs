// Stand-in for the Unity engine's services: PlayerPrefs (one file in persistentDataPath), JsonUtility, Time,
// Application, SceneManager, Debug (lines go to the host; exceptions are counted), Input (set by the
// host), a fixed portrait Screen, RemoteSettings (its fetch after the first frame's Starts takes
// the keys of remotesettings.json in persistentDataPath and raises Updated when that file exists;
// else it answers the defaults it is given) and the Android bridge (currentActivity logs doAction
// and doExitGame; the package manager finds installed the packages listed in installed.txt there).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values = new Dictionary<string, object>();
        private static bool dirty;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        internal static void Load()
        {
            values = new Dictionary<string, object>();
            dirty = false;
            if (!File.Exists(FilePath)) return;
            using var doc = JsonDocument.Parse(File.ReadAllText(FilePath));
            foreach (var p in doc.RootElement.EnumerateObject())
            {
                var kind = p.Value.GetProperty("t").GetString();
                var v = p.Value.GetProperty("v");
                values[p.Name] = kind == "i" ? v.GetInt32() : kind == "f" ? (object)v.GetSingle() : v.GetString();
            }
        }

        internal static void FlushIfDirty()
        {
            if (dirty) Save();
        }

        public static void Save()
        {
            dirty = false;
            var file = new Dictionary<string, object>();
            foreach (var kv in values)
                file[kv.Key] = new Dictionary<string, object> { ["t"] = kv.Value is int ? "i" : kv.Value is float ? "f" : "s", ["v"] = kv.Value };
            File.WriteAllText(FilePath, JsonSerializer.Serialize(file));
        }

        private static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

        private static void Set(string key, object value)
        {
            values[key] = value;
            dirty = true;
        }

        public static int GetInt(string key) => Get(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static float GetFloat(string key) => Get(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
        public static string GetString(string key) => Get(key, "");
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            values.Remove(key);
            dirty = true;
        }

        /// <summary>Every key and its value, for the host's prefs command.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All => values;
    }

    /// <summary>Unity's JSON of a [Serializable] object's public fields.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Time
    {
        internal static bool inFixed;
        private static float scaledTime, realTime, step;

        public static float timeScale = 1f;

        internal static void Reset()
        {
            scaledTime = realTime = step = 0f;
            timeScale = 1f;
            inFixed = false;
        }

        internal static void Advance(float unscaled)
        {
            step = unscaled;
            realTime += unscaled;
            scaledTime += unscaled * timeScale;
        }

        public static float deltaTime => inFixed ? Engine.FrameTime : step * timeScale;
        public static float smoothDeltaTime => deltaTime;
        public static float unscaledDeltaTime => step;
        public static float time => scaledTime;
        public static float unscaledTime => realTime;
    }

    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string persistentDataPath = "";
        public static int targetFrameRate = -1;

        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(string name) => Engine.RequestScene(name);

        public static void OpenURL(string url) => Debug.Log("[Application] OpenURL " + url);

        public static void Quit()
        {
            Debug.Log("[Application] Quit");
            Engine.ExitRequested = true;
        }
    }

    public static class Debug
    {
        /// <summary>Every logged line goes here; the host prints them, a test may read them.</summary>
        public static Action<string> Sink = Console.WriteLine;

        public static void Log(object message) => Sink?.Invoke(Convert.ToString(message, CultureInfo.InvariantCulture));

        public static void LogWarning(object message) => Sink?.Invoke("Warning: " + message);

        public static void LogError(object message) => Sink?.Invoke("Error: " + message);

        public static void LogException(Exception exception)
        {
            Engine.ExceptionCount++;
            Sink?.Invoke("Exception: " + exception);
        }
    }

    public enum KeyCode { None = 0, Escape = 27, Space = 32, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

    public static class Input
    {
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static Vector3 mousePosition;

        internal static void Reset()
        {
            down.Clear();
            mousePosition = Vector3.zero;
        }

        /// <summary>The host's key command: the key is down for the next frame.</summary>
        public static void PressKey(KeyCode key) => down.Add(key);

        internal static void EndFrame() => down.Clear();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();

        public static event UpdatedEventHandler Updated;

        private static Dictionary<string, JsonElement> values;

        internal static void Reset()
        {
            Updated = null;
            values = null;
        }

        /// <summary>The fetch after start-up: when remotesettings.json is in persistentDataPath, its
        /// keys are taken and Updated is raised.</summary>
        internal static void Fetch()
        {
            var path = Path.Combine(Application.persistentDataPath, "remotesettings.json");
            if (!File.Exists(path)) return;
            values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path));
            Updated?.Invoke();
        }

        public static int GetInt(string key, int defaultValue)
            => values != null && values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;

        public static string GetString(string key, string defaultValue)
            => values != null && values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
    }

    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        /// <summary>Releases the Java reference; here there is none to release.</summary>
        public void Dispose() { }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("[Android] " + methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "doExitGame") Engine.ExitRequested = true;
        }

        /// <summary>The package manager gives a launch intent for a package listed in installed.txt in
        /// persistentDataPath (one a line); its other answers are null.</summary>
        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            if (methodName == "getPackageManager") return (ReturnType)(object)new AndroidJavaObject("android.content.pm.PackageManager");
            var installed = Path.Combine(Application.persistentDataPath, "installed.txt");
            if (methodName == "getLaunchIntentForPackage" && File.Exists(installed) && File.ReadAllLines(installed).Any(l => l.Trim() == (string)args[0]))
                return (ReturnType)(object)new AndroidJavaObject("android.content.Intent");
            return default;
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (fieldName == "currentActivity") return (FieldType)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
            return default;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}

namespace UnityEngine.Events
{
    /// <summary>Unused, but it holds the namespace that the scripts' using lines name.</summary>
    public delegate void UnityAction();
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>The prefab or asset built from src/Resources/&lt;path&gt;.json, built once; a path
        /// with no file is art that isn't here, a blank GameObject named after its last segment.</summary>
        public static Object Load(string path) => Engine.LoadResource(path);

        public static Object Load(string path, System.Type systemTypeInstance)
        {
            var o = Engine.LoadResource(path);
            if (systemTypeInstance.IsInstanceOfType(o)) return o;
            if (o is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
            return null;
        }
    }
}
