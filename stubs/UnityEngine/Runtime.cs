// Stand-in for the engine's runtime services: Debug to the console, Application and Screen as settings,
// PlayerPrefs kept in a file under Application.persistentDataPath, JsonUtility handed on to Newtonsoft.Json
// with the engine's rules (public and [SerializeField] fields, no properties; a serializable class field, array or
// list never null), Input with nothing pressed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsPlayer = 2, WindowsEditor = 7, Android = 11 }
    public enum SystemLanguage { English = 10, Indonesian = 20, Thai = 36 }
    public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3, AutoRotation = 5 }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft }

    public static class Debug
    {
        public static bool Quiet;
        static void Write(string kind, object message) { if (!Quiet) Console.WriteLine(kind + message); }
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogException(Exception exception) => Write("Exception: ", exception);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
    }

    public static class Application
    {
        internal static bool quitting;
        /// <summary>
        /// Only a flag is set and nothing stops, unlike Unity, where Quit closes the player.
        /// </summary>
        public static void Quit() { quitting = true; }
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "game-data");
        public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string identifier { get; set; } = "com.example.game";
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        /// <summary>Stand-in only: the addresses the code asked to open, newest last.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        /// <summary>
        /// The address is recorded and logged, not opened, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("OpenURL " + url); }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = new Dictionary<string, object>();
                    if (File.Exists(loadedFrom))
                        foreach (var kv in JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(loadedFrom)) ?? new Dictionary<string, object>())
                            values[kv.Key] = kv.Value;
                }
                return values;
            }
        }

        /// <summary>
        /// Each set writes the whole file at once, unlike Unity, which keeps changes in memory
        /// until Save or quit.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Save(); }
        public static void SetInt(string key, int value) => Set(key, (long)value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is long l ? (int)l : defaultValue;
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values));
        }
        internal static void Forget() { values = null; loadedFrom = null; }
    }

    public static class JsonUtility
    {
        sealed class EngineRules : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var list = new List<MemberInfo>();
                for (var t = objectType; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized && !f.IsInitOnly && !list.Exists(m => m.Name == f.Name))
                            list.Add(f);
                return list;
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var c = base.CreateObjectContract(objectType);
                c.OnDeserializedCallbacks.Add((o, _) => Fill(o));
                return c;
            }
            /// <summary>A serializable class field, array or list left null comes back new (filled the same way) or empty.</summary>
            void Fill(object o)
            {
                foreach (FieldInfo f in GetSerializableMembers(o.GetType()))
                {
                    if (f.GetValue(o) != null) continue;
                    var t = f.FieldType;
                    if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(t));
                    else if (t.IsClass && !t.IsAbstract && t.IsSerializable && t.Assembly != typeof(string).Assembly && !typeof(Object).IsAssignableFrom(t)
                        && t.GetConstructor(Type.EmptyTypes) != null)
                    {
                        var v = Activator.CreateInstance(t);
                        f.SetValue(o, v);
                        Fill(v);
                    }
                }
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new EngineRules(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            Error = (s, e) => { e.ErrorContext.Handled = true; },
        };

        public static string ToJson(object obj, bool prettyPrint = false) =>
            obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return type.IsValueType ? Activator.CreateInstance(type) : null;
            return JsonConvert.DeserializeObject(json, type, settings);
        }
    }

    public enum KeyCode { Escape = 27 }

    /// <summary>No device here: nothing is pressed unless a test says so.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> Pressed = new HashSet<KeyCode>();
        public static Vector3 acceleration { get; set; }
        public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.LandscapeLeft;
        /// <summary>
        /// A key counts as down on every call while it is in Pressed, unlike Unity, which reports
        /// GetKeyDown only in the frame the key went down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => Pressed.Contains(key);
    }
}
