// Stand-in for the Unity engine's runtime services: Time, Debug, Application, PlayerPrefs, JsonUtility, Resources, Input, Screen, Handheld.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Sums the advanced frame times, so it counts simulated seconds, unlike Unity's, which
        /// reads the real clock.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeSinceLevelLoad => time - _levelLoadTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; private set; }
        private static float _levelLoadTime;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            // Each step overwrites fixedDeltaTime with the frame's length, so a value set by the
            // game lasts only until the next Advance; Unity keeps it as set, 0.02 by default.
            fixedDeltaTime = dt;
        }

        internal static void LevelLoaded() => _levelLoadTime = time;
        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = _levelLoadTime = 0;
            frameCount = 0;
            timeScale = 1;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public class Logger
    {
        public LogType filterLogType { get; set; } = LogType.Log;
        public bool logEnabled { get; set; } = true;
    }

    public static class Debug
    {
        public static Logger unityLogger { get; } = new Logger();
        /// <summary>
        /// Always true here; Unity gives true only in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild => true;
        /// <summary>Where log lines go; the console by default.</summary>
        public static TextWriter Output = Console.Out;

        private static void Write(LogType type, object message)
        {
            if (type == LogType.Error || type == LogType.Exception) Host.Errors.Add(message?.ToString());
            // An exception is printed even when logEnabled is false, whereas Unity prints nothing
            // while logging is disabled. Otherwise a type prints when it comes at or before
            // filterLogType in the enum, so the default Log lets every type through.
            if (unityLogger.logEnabled && type <= unityLogger.filterLogType || type == LogType.Exception)
                Output.WriteLine(type == LogType.Log ? $"{message}" : $"{type}: {message}");
        }

        public static void Log(object message) => Write(LogType.Log, message);
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception e) => Write(LogType.Exception, e);
        /// <summary>
        /// Both draw nothing here; in Unity they draw a line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b, Color color) { }
        public static void DrawRay(Vector3 a, Vector3 d, Color color) { }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        /// <summary>A folder from the environment variable GAME_DATA_PATH, else .data under the working folder.</summary>
        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("GAME_DATA_PATH") is { Length: > 0 } p ? p : Path.GetFullPath(".data");
        public static int targetFrameRate { get; set; } = -1;
        public static string identifier { get; set; } = "com.game.arena";
        public static string version { get; set; } = "1.0";
        /// <summary>
        /// Fixed at Android whatever the machine, unlike Unity, which reports the platform it runs
        /// on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        /// <summary>No network here.</summary>
        public static NetworkReachability internetReachability => NetworkReachability.NotReachable;
        /// <summary>Every URL the game asked to open, in order; nothing is opened.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        public static void OpenURL(string url)
        {
            OpenedUrls.Add(url);
            Debug.Log($"OpenURL {url}");
        }
        public static void Quit() => Host.Quit();
    }

    /// <summary>Kept in memory and written as JSON to a file in Application.persistentDataPath, so prefs survive a restart.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> _values;
        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        private static Dictionary<string, object> Values => _values ??= Load();

        private static Dictionary<string, object> Load()
        {
            if (!File.Exists(FilePath)) return new Dictionary<string, object>();
            var raw = JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath));
            return raw.ToDictionary(kv => kv.Key, kv => kv.Value is long l ? (object)(int)l : kv.Value is double d ? (float)d : kv.Value);
        }

        internal static void Reload() => _values = null;
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values));
        }
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    }

    /// <summary>Unity's rules: public fields and [SerializeField] ones, no properties, no engine objects.</summary>
    public static class JsonUtility
    {
        private class UnityContract : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var fields = new List<MemberInfo>();
                for (var t = objectType; t != null && t != typeof(object); t = t.BaseType)
                    fields.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.IsDefined(typeof(SerializeReference)))
                                    && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly
                                    && !typeof(Object).IsAssignableFrom(f.FieldType)));
                return fields;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                // A [SerializeReference] field keeps the concrete type of what it holds, as Unity's does.
                if (member.IsDefined(typeof(SerializeReference)))
                    p.TypeNameHandling = p.ItemTypeNameHandling = TypeNameHandling.Auto;
                return p;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var c = base.CreateObjectContract(objectType);
                if (c.DefaultCreator == null && objectType.IsClass && !objectType.IsAbstract)
                    c.DefaultCreator = objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                        ? () => Activator.CreateInstance(objectType, true)
                        : () => System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(objectType);
                return c;
            }
        }

        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityContract(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) =>
            obj is null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, Settings);
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type) =>
            string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject(json, type, Settings);
        public static void FromJsonOverwrite(string json, object target) => JsonConvert.PopulateObject(json, target, Settings);
    }

    /// <summary>Assets the start registers by path stand in for the Resources folder.</summary>
    public static class Resources
    {
        public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
        public static Object Load(string path) => Assets.TryGetValue(path, out var o) ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        public static T[] LoadAll<T>(string path) where T : Object =>
            Assets.Where(kv => kv.Key == path || kv.Key.StartsWith(path + "/")).Select(kv => kv.Value).OfType<T>().ToArray();
    }

    public enum KeyCode { None, Space = 32, Escape = 27, Return = 13, A = 97, D = 100, S = 115, W = 119, Mouse0 = 323 }

    /// <summary>Input values are set by the start's device commands and by tests through these setters.</summary>
    public static class Input
    {
        private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
        private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();

        public static float GetAxis(string axisName) => _axes.TryGetValue(axisName, out var v) ? v : 0;
        /// <summary>
        /// Returns exactly what GetAxis returns here; in Unity only GetAxis applies the input
        /// manager's smoothing.
        /// </summary>
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetKeyDown(KeyCode key) => _down.Contains(key);

        public static void SetAxis(string axisName, float value) => _axes[axisName] = value;
        public static void Press(KeyCode key)
        {
            if (_held.Add(key)) _down.Add(key);
        }
        public static void Release(KeyCode key) => _held.Remove(key);

        internal static void EndFrame() => _down.Clear();
        internal static void Reset()
        {
            _axes.Clear();
            _held.Clear();
            _down.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable, with fixed defaults, here; Unity's width and height are read-only and report
        /// the real screen.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class Handheld
    {
        /// <summary>How often the device was asked to vibrate.</summary>
        public static int Vibrations { get; private set; }
        public static void Vibrate() => Vibrations++;
    }

    public static class Shader
    {
        private static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();
        /// <summary>
        /// Ids are 1, 2, 3 and so on, in the order names are first asked for, unlike Unity, whose
        /// ids come from the engine.
        /// </summary>
        public static int PropertyToID(string name) => _ids.TryGetValue(name, out var id) ? id : _ids[name] = _ids.Count + 1;
    }
}
