// Stand-in for Unity's Application, Screen, SystemInfo, PlayerPrefs, JsonUtility and Debug (the log
// goes to standard output), as seen by a game running on an Android phone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Application
    {
        /// <summary>Environment variable naming the persistent data folder (else "PersistentData" beside the program).</summary>
        public const string PersistentDataEnv = "UNITY_PERSISTENT_DATA";
        static string programDir => AppContext.BaseDirectory.TrimEnd('/', '\\');
        /// <summary>
        /// Always reports Android here, whatever the host; Unity reports the platform the player
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string dataPath => programDir + "/Assets";
        public static string streamingAssetsPath => dataPath + "/StreamingAssets";
        /// <summary>
        /// Unity gives the platform's own per-app storage folder; here the folder comes from the
        /// environment variable or sits beside the program, and it is created on each read.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable(PersistentDataEnv);
                if (string.IsNullOrEmpty(p)) p = programDir + "/PersistentData";
                p = Path.GetFullPath(p).TrimEnd('/', '\\');
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Ends the player loop at the end of this frame, after OnApplicationQuit.</summary>
        public static void Quit() { Debug.Log("[Application] Quit"); Loop.quitRequested = true; }
        /// <summary>
        /// Only logs the address; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("[Application] OpenURL " + url);
    }

    public static class Screen
    {
        /// <summary>
        /// Unity's Screen.width and Screen.height are read-only and report the real display; here
        /// they are settable and start as a fixed 1080 by 1920.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }

    public static class SystemInfo
    {
        /// <summary>Stable per data folder: made once and kept beside the PlayerPrefs.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string f = Path.Combine(Application.persistentDataPath, "device.id");
                if (!File.Exists(f)) File.WriteAllText(f, Guid.NewGuid().ToString("N"));
                return File.ReadAllText(f).Trim();
            }
        }
    }

    public static class Debug
    {
        static readonly object gate = new object();
        internal static void Write(string line)
        {
            lock (gate) { Console.Out.WriteLine(line); Console.Out.Flush(); Player.Capture(line); }
        }
        public static void Log(object message) => Write(message?.ToString() ?? "Null");
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Write("[Warning] " + (message ?? "Null"));
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogError(object message) => Write("[Error] " + (message ?? "Null"));
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception e) => Write("[Exception] " + e);
    }

    /// <summary>Key/value store kept as JSON in persistentDataPath/PlayerPrefs.json, written through on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonNode> data;
        static string loadedFrom;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, JsonNode> Data
        {
            get
            {
                string f = FilePath;
                if (data == null || loadedFrom != f)
                {
                    data = new Dictionary<string, JsonNode>();
                    loadedFrom = f;
                    if (File.Exists(f) && JsonNode.Parse(File.ReadAllText(f)) is JsonObject o)
                        foreach (var kv in o) data[kv.Key] = kv.Value?.DeepClone();
                }
                return data;
            }
        }
        static T Get<T>(string key, T def)
        {
            if (Data.TryGetValue(key, out JsonNode n) && n is JsonValue v && v.TryGetValue(out T r)) return r;
            return def;
        }
        internal static void Reset() => data = null;
        /// <summary>
        /// Each set is written to disk at once, while Unity keeps changes in memory until Save or
        /// quit.
        /// </summary>
        static void Set(string key, JsonNode v) { Data[key] = v; Save(); }
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static void SetString(string key, string value) => Set(key, JsonValue.Create(value ?? ""));
        public static void SetInt(string key, int value) => Set(key, JsonValue.Create(value));
        public static void DeleteAll() { Data.Clear(); Save(); }
        public static void Save()
        {
            var o = new JsonObject();
            foreach (var kv in Data) o[kv.Key] = kv.Value?.DeepClone();
            File.WriteAllText(FilePath, o.ToJsonString(new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }
    }

    /// <summary>Public and [SerializeField] fields of [Serializable] classes, lists and arrays, as Unity's JsonUtility.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions relaxed = new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            JsonNode n = Write(obj, obj.GetType(), 0);
            var opt = new JsonSerializerOptions(relaxed) { WriteIndented = prettyPrint, IndentSize = 4 };
            return n.ToJsonString(opt);
        }
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            object o = Activator.CreateInstance(type, true);
            Fill(o, JsonNode.Parse(json) as JsonObject);
            return o;
        }

        internal static IEnumerable<FieldInfo> Fields(Type t)
        {
            var chain = new List<Type>();
            for (Type b = t; b != null && b != typeof(object) && b != typeof(Object); b = b.BaseType) chain.Insert(0, b);
            foreach (Type b in chain)
                foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType)) yield return f;
        }
        internal static bool Serializable(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) ||
            (t.IsArray && t.GetArrayRank() == 1 && Serializable(t.GetElementType())) ||
            (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0])) ||
            (!typeof(Delegate).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System")) ||
            (t.Assembly == typeof(Object).Assembly && t.IsValueType);

        static JsonNode Write(object v, Type t, int depth)
        {
            if (v == null) return t == typeof(string) ? JsonValue.Create("") : typeof(IList).IsAssignableFrom(t) ? new JsonArray() : typeof(Object).IsAssignableFrom(t) ? new JsonObject { ["instanceID"] = 0 } : depth > 7 ? null : Write(Activator.CreateInstance(t, true), t, depth);
            if (v is string s) return JsonValue.Create(s);
            if (v is bool b) return JsonValue.Create(b);
            if (t.IsEnum) return JsonValue.Create(Convert.ToInt64(v));
            if (t.IsPrimitive) return JsonNode.Parse(JsonSerializer.Serialize(v, t));
            if (v is Object uo) return new JsonObject { ["instanceID"] = uo.GetInstanceID() };
            if (v is IList list)
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var a = new JsonArray();
                foreach (object e in list) a.Add(Write(e, et, depth + 1));
                return a;
            }
            var o = new JsonObject();
            foreach (FieldInfo f in Fields(t)) o[f.Name] = Write(f.GetValue(v), f.FieldType, depth + 1);
            return o;
        }

        static void Fill(object o, JsonObject j)
        {
            if (j == null) return;
            foreach (FieldInfo f in Fields(o.GetType()))
                if (j.TryGetPropertyValue(f.Name, out JsonNode n))
                    try { f.SetValue(o, Read(n, f.FieldType, f.GetValue(o))); } catch (Exception) { }
        }

        static object Read(JsonNode n, Type t, object cur)
        {
            if (n == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return n is JsonValue ? n.ToString() : n.ToJsonString();
            if (t.IsEnum) return Enum.ToObject(t, n.GetValue<long>());
            if (t == typeof(bool)) return n.GetValue<bool>();
            if (t.IsPrimitive) return JsonSerializer.Deserialize(n.ToJsonString(), t);
            if (typeof(Object).IsAssignableFrom(t)) return cur;
            if (n is JsonArray a)
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                IList l = t.IsArray ? Array.CreateInstance(et, a.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < a.Count; i++) { object e = Read(a[i], et, null); if (t.IsArray) l[i] = e; else l.Add(e); }
                return l;
            }
            object o = cur ?? Activator.CreateInstance(t, true);
            Fill(o, n as JsonObject);
            return o;
        }
    }
}
