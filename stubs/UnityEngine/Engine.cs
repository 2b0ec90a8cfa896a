// Stand-in for the game engine's player loop: scenes built by the start's builders, the messages
// sent to behaviours each frame in the engine's order, the log, time, saved data and the
// application calls. Engine is the stand-in's own entry for the start (host/).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public class GuiRecord
    {
        public string Kind;
        public Rect Rect;
        public string Text;
    }

    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GuiRecord> guiRecords = new List<GuiRecord>();
        internal static readonly Dictionary<string, int> sounds = new Dictionary<string, int>();
        internal static readonly List<Material> materials = new List<Material>();
        internal static bool building;
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;

        public static TextWriter Log { get; set; } = Console.Out;
        public static int Frame { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static string SceneName { get; private set; }
        public static IReadOnlyList<GuiRecord> GuiRecords => guiRecords;
        public static IEnumerable<GameObject> Objects => objects.Where(g => !g.destroyed);
        public static IReadOnlyDictionary<string, int> Sounds => sounds;
        public static IReadOnlyList<Material> Materials => materials;

        internal static string Home
        {
            get
            {
                string home = Environment.GetEnvironmentVariable("UNITY_HOME");
                home = Path.GetFullPath(string.IsNullOrEmpty(home) ? "unity-home" : home);
                Directory.CreateDirectory(home);
                return home;
            }
        }

        public static void Write(string text) => Log.WriteLine($"[frame {Frame}] {text}");

        public static void RegisterScene(string name, Action build) => scenes.Add((name, build));

        internal static void RequestLoad(string nameOrIndex) => pendingScene = nameOrIndex;

        public static void LoadScene(string nameOrIndex)
        {
            var scene = int.TryParse(nameOrIndex, out int index) ? scenes[index] : scenes.First(s => s.name == nameOrIndex);
            foreach (GameObject g in objects) MarkDestroyed(g);
            objects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            materials.Clear();
            Physics.Reset();
            SceneName = scene.name;
            Write("scene loaded: " + scene.name);
            building = true;
            try { scene.build(); }
            finally { building = false; }
            foreach (GameObject g in objects.ToList())
                if (g.activeInHierarchy)
                    foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
                        if (!m.awoken) CallAwake(m);
        }

        // Awake for every behaviour of g and its children that is now active and not yet awake.
        internal static void Awaken(GameObject g)
        {
            if (building || !g.activeInHierarchy) return;
            foreach (Transform t in g.transform.Descendants().Prepend(g.transform).ToList())
                if (t.gameObject.activeInHierarchy)
                    foreach (MonoBehaviour m in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                        if (!m.awoken) CallAwake(m);
        }

        internal static void CallAwake(MonoBehaviour m)
        {
            m.awoken = true;
            Send(m, "Awake");
        }

        public static void PressKey(KeyCode key) => Input.down.Add(key);
        public static void Click(float x, float y) => Input.click = new Vector2(x, y);
        public static void Tilt(Vector3 acceleration) => Input.acceleration = acceleration;

        public static void Touch(int id, TouchPhase phase, float x, float y)
        {
            var t = new Touch { fingerId = id, phase = phase, position = new Vector2(x, Screen.height - y) };
            int i = Input.touches.FindIndex(o => o.fingerId == id);
            if (i < 0) Input.touches.Add(t);
            else Input.touches[i] = t;
        }

        public static void RunFrame()
        {
            Frame++;
            Time.time = Frame * Time.deltaTime;
            for (int pass = 0; pass < 10; pass++)
            {
                var starting = Behaviours(m => m.awoken && !m.started);
                if (starting.Count == 0) break;
                foreach (MonoBehaviour m in starting)
                {
                    if (m.started || !Live(m)) continue;
                    m.started = true;
                    if (Send(m, "Start") is IEnumerator routine) m.StartCoroutine(routine);
                }
            }
            // FixedUpdate is sent exactly once per frame here, followed by one physics step,
            // whereas Unity runs it zero or more times per frame to keep pace with its fixed
            // timestep.
            SendAll("FixedUpdate");
            Physics.Step();
            SendAll("Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || !Live(c.owner)) { coroutines.Remove(c); continue; }
                if (c.Ready) c.Step();
                if (c.done) coroutines.Remove(c);
            }
            SendAll("LateUpdate");
            foreach (MonoBehaviour m in Behaviours(m => m.started && m.GetComponent<Camera>() is Camera cam && cam.enabled))
                if (Live(m)) Send(m, "OnPreCull");
            guiRecords.Clear();
            SendAll("OnGUI");
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            Input.EndFrame();
            if (pendingScene != null)
            {
                string next = pendingScene;
                pendingScene = null;
                LoadScene(next);
            }
        }

        static bool Live(MonoBehaviour m) => !m.destroyed && m.enabled && m.gameObject.activeInHierarchy;

        static List<MonoBehaviour> Behaviours(Func<MonoBehaviour, bool> which) =>
            objects.ToList().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>().ToList())
                .Where(m => Live(m) && which(m)).ToList();

        static void SendAll(string message)
        {
            foreach (MonoBehaviour m in Behaviours(m => m.started))
                if (Live(m)) Send(m, message);
        }

        internal static void SendToObject(GameObject g, string message, object arg)
        {
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
                if (!m.destroyed && g.activeInHierarchy) Send(m, message, arg);
        }

        // Calls the message by name, public or private, inherited ones too; an exception is
        // logged and the frame goes on.
        internal static object Send(MonoBehaviour m, string message, params object[] args)
        {
            Type type = m.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(mi => mi.Name == message && mi.GetParameters().Length == args.Length);
                messages[(type, message)] = method;
            }
            if (method == null) return null;
            try
            {
                return method.Invoke(m, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException, $"{type.Name}.{message}");
                return null;
            }
        }

        internal static void LogException(Exception e, string where)
        {
            string line = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim() ?? "";
            Write($"exception in {where}: {e.GetType().Name}: {e.Message} {line}");
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                g.transform.parentTransform?.children.Remove(g.transform);
                MarkDestroyed(g);
                objects.RemoveAll(x => x.destroyed);
            }
            else if (o is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject?.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform child in g.transform.children) MarkDestroyed(child.gameObject);
        }
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime is a fixed 1/60 second however long a frame really takes, and Time.time just
        /// counts frames at that rate, unlike Unity, which measures real elapsed time.
        /// </summary>
        public static float deltaTime => 1f / 60;
        public static float smoothDeltaTime => deltaTime;
        public static float time { get; internal set; }
        /// <summary>
        /// timeScale is stored but read by nothing here, so setting it to 0 neither pauses time nor
        /// scales deltaTime as it does in Unity.
        /// </summary>
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Write(message?.ToString());
        public static void LogError(object message) => Engine.Write("error: " + message);
    }

    public enum SystemLanguage { English }

    public static class Application
    {
        /// <summary>
        /// Stored only: a frame runs whenever RunFrame is called, unlike Unity, which paces its
        /// frames to this rate.
        /// </summary>
        public static int targetFrameRate;
        /// <summary>
        /// Points at the UNITY_HOME folder, or unity-home under the working directory, rather than
        /// the game's data folder as in Unity.
        /// </summary>
        public static string dataPath => Engine.Home;
        /// <summary>
        /// Always English here, unlike Unity, which reports the operating system's language.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.English;

        public static void LoadLevel(string name) => Engine.RequestLoad(name);
        public static void LoadLevel(int index) => Engine.RequestLoad(index.ToString());

        public static void Quit()
        {
            Engine.Write("quit");
            // Quit only logs and sets QuitRequested; it neither ends the process nor writes
            // PlayerPrefs, which Unity saves to disk on quit.
            Engine.QuitRequested = true;
        }

        /// <summary>
        /// OpenURL only logs the address and CaptureScreenshot only logs the file name, ignoring
        /// superSize; no browser opens and no image is written, as Unity would do.
        /// </summary>
        public static void OpenURL(string url) => Engine.Write("open URL: " + url);
        public static void CaptureScreenshot(string filename, int superSize) => Engine.Write("screenshot requested: " + filename);
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier =>
            Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
        public static string deviceModel => "stand-in device";
        public static int graphicsMemorySize => 512;
        public static int systemMemorySize => 2048;
    }

    // Saved data in a plain text file under UNITY_HOME, one key a line: key, type, value.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string FilePath => Path.Combine(Engine.Home, "PlayerPrefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        values[p[0]] = p[1] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture) : (object)float.Parse(p[2], CultureInfo.InvariantCulture);
                    }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() => Values.Clear();

        public static void Save() =>
            File.WriteAllLines(FilePath, Values.Select(p => string.Join("\t", p.Key, p.Value is int ? "int" : "float",
                ((IFormattable)p.Value).ToString(null, CultureInfo.InvariantCulture))));
    }
}
