// Stand-in for the Unity engine (UnityEngine): the frame loop, coroutines, scene loading, time,
// input, screen, logging, PlayerPrefs and Resources. Engine is the part a host program drives: it
// registers the scenes and prefabs, runs frames and sets the input, as the engine itself would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static string pendingScene;

        public static string SceneName { get; private set; }

        public static IEnumerable<GameObject> Objects => objects;

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>
        /// Keeps a GameObject out of the scene, as a prefab asset: it never wakes or updates.
        /// </summary>
        public static T MakeAsset<T>(T obj) where T : Object
        {
            var go = obj as GameObject ?? ((Component)(Object)obj).gameObject;
            go.isAsset = true;
            objects.Remove(go);
            foreach (var child in go.transform.children) MakeAsset(child.gameObject);
            return obj;
        }

        /// <summary>
        /// Removes every object, routine and pending load, and sets the clock back to zero.
        /// </summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) Object.Destroy(go);
            routines.Clear();
            pendingScene = null;
            Time.time = 0;
            Input.EndFrame();
            Resources.Clear();
        }

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>
        /// The scene's objects go, except those kept on load, and the named scene is built; its
        /// objects wake once it stands.
        /// </summary>
        public static void LoadScene(string name)
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && !go.transform.root.gameObject.keepOnLoad) Object.Destroy(go);
            SceneName = name;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (var go in objects.ToArray()) Wake(go);
        }

        /// <summary>
        /// One frame: Start for the behaviours not yet started, Update, then the coroutines that are
        /// due; a requested scene load takes effect at the end.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            var live = objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in live)
                if (b.awoken && !b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (var b in live)
                if (b.started && b.isActiveAndEnabled) Call(b, "Update");
            foreach (var r in routines.ToArray())
                if (routines.Contains(r) && Time.time >= r.resumeAt) Step(r);
            Input.EndFrame();
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += FrameTime) Frame();
        }

        static void Call(MonoBehaviour b, string name)
        {
            if (b.destroyed) return;
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                if (m?.Invoke(b, null) is IEnumerator routine) StartRoutine(b, routine);
            }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        /// <summary>
        /// Awake for the behaviours of an active object and its active children, once each; nothing
        /// wakes while a scene is being built or in a prefab.
        /// </summary>
        internal static void Wake(GameObject go)
        {
            if (building || go.isAsset || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            foreach (var child in go.transform.children.ToArray()) Wake(child.gameObject);
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch { routines.Remove(r); throw; }
            if (!more || !routines.Contains(r)) { routines.Remove(r); return; }
            r.resumeAt = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time + FrameTime / 2;
        }

        internal static void StopInactiveRoutines() => routines.RemoveAll(r => r.owner.destroyed || !r.owner.gameObject.activeInHierarchy);
    }

    public sealed class Coroutine { }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
    }

    public enum KeyCode { None = 0, Escape = 27 }

    /// <summary>
    /// Set by the host; the press, release, scroll and key last one frame.
    /// </summary>
    public static class Input
    {
        static bool held, down, up;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        public static Vector2 mouseScrollDelta { get; private set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        public static void Press(Vector3 screenPosition) { mousePosition = screenPosition; down = held = true; }
        public static void Move(Vector3 screenPosition) => mousePosition = screenPosition;
        public static void Release(Vector3 screenPosition) { mousePosition = screenPosition; held = false; up = true; }
        public static void Scroll(float delta) => mouseScrollDelta = new Vector2(0, delta);
        public static void Key(KeyCode key) => keys.Add(key);

        internal static void EndFrame()
        {
            down = up = false;
            mouseScrollDelta = Vector2.zero;
            keys.Clear();
        }
    }

    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".nns");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[log] " + message);
        public static void LogWarning(object message) => Console.WriteLine("[warning] " + message);
        public static void LogError(object message) => Console.WriteLine("[error] " + message);
    }

    /// <summary>
    /// Kept in PlayerPrefs.json in Application.persistentDataPath.
    /// </summary>
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, int> Read() =>
            File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath)) : new Dictionary<string, int>();

        public static bool HasKey(string key) => Read().ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }
    }

    /// <summary>
    /// Textures are the PNG files of the Resources folder shipped beside the program; prefabs and
    /// other assets are the ones the host registered.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static void Add(string path, Object asset) => assets[path] = asset;

        internal static void Clear()
        {
            foreach (var key in assets.Where(a => !(a.Value is Texture2D)).Select(a => a.Key).ToList()) assets.Remove(key);
        }

        public static Object Load(string path) => Load<Object>(path);

        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out var asset)) return asset as T;
            var file = Path.Combine(Folder, path + ".png");
            if (typeof(T).IsAssignableFrom(typeof(Texture2D)) && File.Exists(file))
            {
                var texture = new Texture2D(2, 2) { name = Path.GetFileName(path) };
                texture.LoadImage(File.ReadAllBytes(file));
                assets[path] = texture;
                return texture as T;
            }
            return null;
        }
    }

    namespace SceneManagement
    {
        public static class SceneManager
        {
            /// <summary>
            /// Takes effect at the end of the frame.
            /// </summary>
            public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
        }
    }
}
