// Part of the stand-in for the Unity engine: Time, Application, SystemInfo, Debug, PlayerPrefs, Resources, TextAsset, AndroidJavaObject.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now, real;
        public static float deltaTime { get; internal set; } = 0.02f;
        /// <summary>
        /// Fixed at 0.02 with no setter, unlike Unity, where fixedDeltaTime can be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get { return (float)now; } }
        public static float realtimeSinceStartup { get { return (float)real; } }
        public static float timeScale { get; set; } = 1f;
    }

    public enum RuntimePlatform { WindowsPlayer = 2, WindowsEditor = 7, Android = 11 }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
        French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian,
        Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian,
        Vietnamese, Unknown
    }

    public static class Application
    {
        /// <summary>
        /// Always Android, whatever the host is, unlike Unity, which reports the platform that is
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static SystemLanguage systemLanguage
        {
            get { return Enum.TryParse(EngineHost.Language, true, out SystemLanguage l) ? l : SystemLanguage.Unknown; }
        }
        public static string persistentDataPath
        {
            get { string p = Path.GetFullPath(EngineHost.DataPath); Directory.CreateDirectory(p); return p; }
        }
        public static void LoadLevel(string name) { EngineHost.pendingScene = name; }
        /// <summary>
        /// OpenURL and Quit only write a log line here. In Unity the first opens the URL and the
        /// second closes a built player.
        /// </summary>
        public static void OpenURL(string url) { EngineHost.EmitLog("OpenURL: " + url); }
        public static void Quit() { EngineHost.EmitLog("Quit"); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return EngineHost.DeviceId; } }
    }

    public static class Debug
    {
        public static void Log(object message) { EngineHost.EmitLog(message == null ? "Null" : message.ToString()); }
    }

    // Kept in memory, loaded from EngineHost.PrefsPath at first use; the file has one "type<TAB>key<TAB>value" line per key.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        internal static void Forget() { prefs = null; }

        static Dictionary<string, object> P
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (File.Exists(EngineHost.PrefsPath))
                    foreach (string line in File.ReadAllLines(EngineHost.PrefsPath, Encoding.UTF8))
                    {
                        string[] f = line.Split('\t');
                        if (f.Length != 3) continue;
                        string key = Unescape(f[1]), v = Unescape(f[2]);
                        if (f[0] == "i") prefs[key] = int.Parse(v, CultureInfo.InvariantCulture);
                        else if (f[0] == "f") prefs[key] = float.Parse(v, CultureInfo.InvariantCulture);
                        else prefs[key] = v;
                    }
                return prefs;
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return P.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return P.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return P.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { P[key] = value; }
        public static void SetFloat(string key, float value) { P[key] = value; }
        public static void SetString(string key, string value) { P[key] = value ?? ""; }
        public static bool HasKey(string key) { return P.ContainsKey(key); }
        public static void DeleteKey(string key) { P.Remove(key); }
        public static void DeleteAll() { P.Clear(); }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> p in P)
            {
                string type = p.Value is int ? "i" : p.Value is float ? "f" : "s";
                string v = p.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(p.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(EngineHost.PrefsPath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(EngineHost.PrefsPath, sb.ToString(), new UTF8Encoding(false));
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; }
        public string text { get; }
        internal TextAsset(byte[] bytes)
        {
            this.bytes = bytes;
            text = new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF');
        }
    }

    // Files under EngineHost.ResourcesPath by path without extension (case-insensitive at need); prefabs from EngineHost.RegisterPrefab.
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type t = systemTypeInstance;
            if (t == typeof(Transform) || t.IsAssignableFrom(typeof(GameObject)))
            {
                GameObject go = EngineHost.LoadPrefab(path);
                if (go != null) return t == typeof(Transform) ? go.transform : go;
            }
            string file;
            // Only .png files become textures in this stub. Unity's Resources also loads textures
            // imported from other image formats, such as JPEG.
            if (t.IsAssignableFrom(typeof(Texture2D)) && (file = Locate(path, ".png")) != null)
            {
                Texture2D tex = new Texture2D(2, 2);
                if (!tex.LoadImage(File.ReadAllBytes(file))) return null;
                tex.name = Path.GetFileNameWithoutExtension(file);
                return tex;
            }
            if (t.IsAssignableFrom(typeof(TextAsset)) && (file = Locate(path, ".xml", ".txt", ".bytes")) != null)
                return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
            if (t.IsAssignableFrom(typeof(GUISkin)) && (file = Locate(path, ".skin")) != null)
            {
                GUISkin skin = GUISkin.FromText(File.ReadAllText(file, Encoding.UTF8));
                skin.name = Path.GetFileNameWithoutExtension(file);
                return skin;
            }
            return null;
        }

        static string Locate(string path, params string[] extensions)
        {
            string root = EngineHost.ResourcesPath;
            foreach (string ext in extensions)
                if (File.Exists(Path.Combine(root, path + ext))) return Path.Combine(root, path + ext);
            string dir = root;
            string[] parts = path.Split('/');
            for (int i = 0; i < parts.Length - 1 && dir != null; i++)
                dir = Directory.Exists(dir) ? Match(Directory.GetDirectories(dir), parts[i]) : null;
            if (dir == null || !Directory.Exists(dir)) return null;
            foreach (string ext in extensions)
            {
                string f = Match(Directory.GetFiles(dir), parts[parts.Length - 1] + ext);
                if (f != null) return f;
            }
            return null;
        }

        static string Match(string[] entries, string name)
        {
            foreach (string e in entries)
                if (string.Equals(Path.GetFileName(e), name, StringComparison.OrdinalIgnoreCase)) return e;
            return null;
        }
    }

    public class AndroidJavaObject
    {
        /// <summary>
        /// The constructor does nothing and Call always returns default(T). Unity creates the Java
        /// object and calls the named method through JNI.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
    }
}
