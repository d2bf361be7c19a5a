// Stand-in for the Unity engine's player loop and services: frames, coroutines, scene loads,
// time, input, random numbers, the log, saved settings and the application's facts.
// A host (the example, the tests) sets the build list and the device's facts, then runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        // The build list: a scene's build index is its position here.
        public static string[] buildScenes = new string[0];

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static Dictionary<GameObject, double> destroyAt = new Dictionary<GameObject, double>();
        internal static double now;
        internal static int frameCount;
        internal static string pendingScene;
        internal static LoadSceneMode pendingMode;
        const double epsilon = 1e-5;

        // Runs one frame of dt seconds: a pending scene load, Start, Update, coroutines, destruction.
        public static void Frame(float dt)
        {
            frameCount++;
            now += dt;
            Time.deltaTime = dt;
            if (pendingScene != null) LoadPending();
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Runs(b)) Call(b, "Update");
            foreach (Routine r in routines.ToList())
            {
                // Here a routine ends only once its owner is gone; Unity also stops a behaviour's
                // coroutines when its object is deactivated, which this does not.
                if (r.owner == null) routines.Remove(r);
                else if (r.frame < frameCount && now + epsilon >= r.wakeAt && !r.Step()) routines.Remove(r);
            }
            foreach (KeyValuePair<GameObject, double> d in destroyAt.ToList())
                if (d.Value <= now + epsilon)
                {
                    destroyAt.Remove(d.Key);
                    Kill(d.Key);
                }
            Input.keysDown.Clear();
        }

        // A fresh start of the player: no objects, time 0, no saved settings, default device facts.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) Kill(go);
            routines.Clear();
            destroyAt.Clear();
            pendingScene = null;
            now = 0;
            frameCount = 0;
            Time.deltaTime = 0;
            Application.loadedLevel = 0;
            Application.internetReachability = NetworkReachability.NotReachable;
            Application.systemLanguage = SystemLanguage.English;
            Application.bundleIdentifier = "";
            Input.mousePosition = Vector3.zero;
            Input.keysDown.Clear();
            PlayerPrefs.DeleteAll();
            SceneManager.Clear();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        static void LoadPending()
        {
            string name = pendingScene;
            pendingScene = null;
            int index = Array.IndexOf(buildScenes, name);
            if (index < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in objects.ToList())
            {
                Transform root = go.transform;
                while (root.parent != null) root = root.parent;
                if (!root.gameObject.keep) Kill(go);
            }
            Application.loadedLevel = index;
            SceneManager.Loaded(new Scene { name = name }, pendingMode);
        }

        internal static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
            if (go.activeInHierarchy)
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                    if (b.enabled) Call(b, "OnDisable");
            // Unity also sends OnDestroy to the scripts of a destroyed object; here only OnDisable
            // is sent.
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            go.transform.parent = null;
            objects.Remove(go);
        }

        // The method of that name, private and inherited ones included.
        internal static MethodInfo Find(Type type, string name, bool oneParameter)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= (oneParameter ? 1 : 0));
                if (m != null) return m;
            }
            return null;
        }

        internal static void Call(MonoBehaviour b, string name)
        {
            MethodInfo m = Find(b.GetType(), name, false);
            if (m != null) Call(b, m, null);
        }

        // A script's exception is logged and the frame goes on, as in the engine.
        internal static void Call(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double wakeAt;
            public int frame;

            // Runs to the next yield; false once the routine has ended.
            public bool Step()
            {
                frame = frameCount;
                try
                {
                    if (!steps.MoveNext()) return false;
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    return false;
                }
                // Any yield other than WaitForSeconds resumes on the next frame here, whereas
                // Unity waits for a yielded coroutine to finish.
                WaitForSeconds wait = steps.Current as WaitForSeconds;
                wakeAt = now + (wait != null ? wait.seconds : 0);
                return true;
            }
        }
    }

    public static class Time
    {
        public static float time { get { return (float)Engine.now; } }
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        // Set by the host: the keys that go down in the next frame.
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static int Range(int min, int max) { return rng.Next(min, max); }
    }

    public enum LogType { Error, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) { Write(message, "", LogType.Log); }
        public static void LogWarning(object message) { Write(message, "", LogType.Warning); }
        public static void LogError(object message) { Write(message, "", LogType.Error); }
        public static void LogException(Exception e) { Write(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception); }

        static void Write(object message, string stackTrace, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.Raise(text, stackTrace, type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void Raise(string text, string stackTrace, LogType type)
        {
            if (logMessageReceived != null) logMessageReceived(text, stackTrace, type);
        }

        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName
        {
            get { return loadedLevel < Engine.buildScenes.Length ? Engine.buildScenes[loadedLevel] : ""; }
        }
        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }

        // Set by the host: what the device reports.
        public static NetworkReachability internetReachability { get; set; }
        public static SystemLanguage systemLanguage { get; set; }
        public static string bundleIdentifier { get; set; }

        /// <summary>
        /// This only logs the address, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static bool HasKey(string key) { return ints.ContainsKey(key); }
        public static void DeleteKey(string key) { ints.Remove(key); }
        public static void DeleteAll() { ints.Clear(); }
        // Kept in memory only.
        public static void Save() { }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Unity also has Additive. Here every load drops all objects except the kept roots, whatever
    /// the mode.
    /// </summary>
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // Raised once the scene is loaded: the host builds the scene's objects here.
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        internal static void Loaded(Scene scene, LoadSceneMode mode)
        {
            if (sceneLoaded != null) sceneLoaded(scene, mode);
        }

        internal static void Clear() { sceneLoaded = null; }

        // The load happens at the start of the next frame.
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.pendingScene = sceneName;
            Engine.pendingMode = mode;
        }
    }
}
