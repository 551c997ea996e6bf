// Part of the stand-in for the Unity engine: the host side (settings, scene and prefab tables, the frame loop, the log).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        public static string ResourcesPath = Environment.GetEnvironmentVariable("ALLELIX_RESOURCES") ?? DefaultResources();
        public static string PrefsPath = Environment.GetEnvironmentVariable("ALLELIX_PREFS") ?? "PlayerPrefs.txt";
        public static string DataPath = Environment.GetEnvironmentVariable("ALLELIX_DATA") ?? "storage";
        public static string ServerProxy = Environment.GetEnvironmentVariable("ALLELIX_SERVER") ?? "http://127.0.0.1:7400";
        public static string Language = Environment.GetEnvironmentVariable("ALLELIX_LANGUAGE") ?? "English";
        public static string DeviceId = Environment.GetEnvironmentVariable("ALLELIX_DEVICE") ?? "device-1";
        public static bool LogToConsole = true;

        // Mono, which Unity runs on, has the code pages (euc-kr and others); .NET has them once this provider is registered.
        static EngineHost() { System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance); }

        static string DefaultResources()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "AlleLix", "Resources"))) return Path.Combine(d.FullName, "AlleLix", "Resources");
            return Path.Combine(Directory.GetCurrentDirectory(), "AlleLix", "Resources");
        }

        public static event Action<string> Log;
        internal static void EmitLog(string line)
        {
            if (LogToConsole) Console.Out.WriteLine(line);
            Log?.Invoke(line);
        }

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, GameObject> prefabCache = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int prefabDepth, frame;
        internal static string pendingScene;
        static List<MonoBehaviour> awakeLater;

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = build; }
        public static string SceneName { get; private set; }

        internal static GameObject LoadPrefab(string path)
        {
            if (prefabCache.TryGetValue(path, out GameObject go)) return go;
            if (!prefabs.TryGetValue(path, out Func<GameObject> build)) return null;
            prefabDepth++;
            try { go = build(); }
            finally { prefabDepth--; }
            return prefabCache[path] = go;
        }

        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build)) throw new ArgumentException("No scene registered as " + name);
            foreach (GameObject go in scene.ToArray())
                if (!go.transform.root.gameObject.keepOnLoad) DestroyNow(go);
            scene.RemoveAll(g => g.destroyed);
            SceneName = name;
            downPos = new Vector2(-1, -1);   // a press made in the old scene is no GUI press in the new one
            List<MonoBehaviour> outer = awakeLater, built = awakeLater = new List<MonoBehaviour>();
            try { build(); }
            finally { awakeLater = outer; }
            foreach (MonoBehaviour mb in built) Awake(mb);
        }

        // A behaviour added to a scene object: Awake now, or once the scene builder is done.
        internal static void Added(MonoBehaviour mb)
        {
            if (awakeLater != null) awakeLater.Add(mb);
            else Awake(mb);
        }

        static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            mb.awoken = true;
            mb.Message("Awake", null);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed || o is Transform) return;
            o.destroyed = true;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components) c.destroyed = true;
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
            }
            else if (o is Component c) c.gameObject?.components.Remove(c);
        }

        static void FlushDestroyed()
        {
            if (destroyQueue.Count == 0) return;
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            scene.RemoveAll(g => g.destroyed);
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in scene.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) mb.Message(message, null);
        }

        // One frame: input, Awake/Start, FixedUpdate, Update, coroutines, LateUpdate, triggers, OnGUI, then a pending LoadLevel.
        public static void Step()
        {
            frame++;
            InputBeginFrame();
            // Every frame advances game time by a fixed 0.02 s times timeScale, unlike Unity,
            // where deltaTime follows the real time between frames.
            Time.now += 0.02 * Time.timeScale;
            Time.real += 0.02;
            Time.deltaTime = 0.02f * Time.timeScale;
            for (bool more = true; more; )
            {
                more = false;
                foreach (MonoBehaviour mb in Behaviours())
                {
                    Awake(mb);
                    if (mb.started || !mb.enabled || mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
                    mb.started = more = true;
                    mb.Message("Start", null);
                }
            }
            if (Time.timeScale > 0)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                // FixedUpdate runs exactly once per frame here, while Unity runs it zero or more
                // times per frame as accumulated time requires.
                Each("FixedUpdate");
                Time.deltaTime = 0.02f * Time.timeScale;
            }
            Each("Update");
            RunCoroutines();
            Each("LateUpdate");
            if (Time.timeScale > 0) Triggers();
            FlushDestroyed();
            GuiBeginFrame();
            // OnGUI gets one call per frame here, while Unity calls it once per GUI event, at
            // least for layout and repaint.
            Each("OnGUI");
            FlushDestroyed();
            InputEndFrame();
            if (pendingScene != null)
            {
                string next = pendingScene;
                pendingScene = null;
                if (scenes.ContainsKey(next)) LoadScene(next);
                else EmitLog("Level '" + next + "' (-1) couldn't be loaded because it has not been added to the build settings.");
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (c.yieldFrame >= frame) continue;
                if (c.wait is WaitForSeconds && Time.now < c.waitUntil) continue;
                if (c.wait is Coroutine other && !other.done) continue;
                if (c.wait is WWW www && !www.isDone)
                {
                    // A pending WWW blocks the frame loop for up to 10000 ms here, whereas Unity
                    // never blocks on one and only checks it again next frame.
                    www.Wait(10000);
                    if (!www.isDone) continue;
                }
                Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // Runs a coroutine to its next yield; a yielded IEnumerator runs nested, its caller going on when it ends.
        internal static void Advance(Coroutine c)
        {
            while (true)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { EmitLog(e.ToString()); c.done = true; return; }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; return; }
                    continue;
                }
                if (top.Current is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = top.Current;
                c.yieldFrame = frame;
                if (c.wait is WaitForSeconds w) c.waitUntil = Time.now + w.seconds;
                return;
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in scene.ToArray()) DestroyNow(go);
            scene.Clear();
            foreach (GameObject go in prefabCache.Values) DestroyNow(go);
            prefabCache.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            touching.Clear();
            awakeLater = null;
            prefabDepth = frame = 0;
            pendingScene = SceneName = null;
            Time.now = Time.real = 0;
            Time.timeScale = 1f;
            Time.deltaTime = 0.02f;
            InputReset();
            PlayerPrefs.Forget();
        }
    }
}
