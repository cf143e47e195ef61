// Stand-in for the Unity player's loop and its static services (Application, Time, Input,
// PlayerPrefs, Debug), plus the host's hooks the example and the tests use to play the engine's
// part: Host.AddScene, Host.Frame, Host.Run, Host.Press, Host.Reset. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float at, repeat;
        }

        const float FixedStep = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroys = new List<Object>();
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();
        internal static float now, fixedLeft;
        internal static int frameCount, loadedLevel, sceneToLoad = -1;

        /// <summary>Everything Debug.Log and the service stand-ins wrote, in order.</summary>
        public static readonly List<string> Log = new List<string>();
        public static bool HasQuit { get; internal set; }

        public static void AddScene(string name, Action build)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index >= 0) scenes[index] = new KeyValuePair<string, Action>(name, build);
            else scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static void Press(KeyCode key) => keysNext.Add(key);

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f && !HasQuit; t += 1 / 60f) Frame();
        }

        public static void Frame(float seconds = 1 / 60f)
        {
            keysDown = keysNext;
            keysNext = new HashSet<KeyCode>();
            frameCount++;
            // Awake and OnEnable run here, at the start of the first frame in which the object is
            // active, while Unity runs them as the object is made or its scene loads.
            foreach (var b in Behaviours()) if (!b.awoken && b.gameObject.activeInHierarchy) b.Wake();
            foreach (var b in Behaviours())
                if (b.awoken && !b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
            for (fixedLeft += seconds * Time.timeScale; fixedLeft >= FixedStep - 1e-5f; fixedLeft -= FixedStep)
            {
                Time.deltaTime = FixedStep;
                Time.fixedTime += FixedStep;
                foreach (var b in Behaviours()) if (b.started && Runs(b)) Call(b, "FixedUpdate");
            }
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            foreach (var b in Behaviours()) if (b.started && Runs(b)) Call(b, "Update");
            for (Invocation due; (due = invokes.Where(i => i.at <= now + 1e-5f).OrderBy(i => i.at).FirstOrDefault()) != null;)
            {
                if (due.repeat > 0 && !due.owner.destroyed) due.at += due.repeat;
                else invokes.Remove(due);
                if (!due.owner.destroyed && !Call(due.owner, due.method))
                    Debug.LogError("Trying to Invoke method: " + due.owner.GetType().Name + "." + due.method + " couldn't be called.");
            }
            foreach (var c in coroutines.Where(c => c.frame < frameCount && c.resumeAt <= now + 1e-5f).ToList())
                if (coroutines.Contains(c)) Step(c);
            foreach (var o in destroys.ToList()) Remove(o);
            destroys.Clear();
            if (sceneToLoad >= 0) Load();
        }

        /// <summary>Empties the scene, the scene list, the clock, the prefs and the service stand-ins.</summary>
        public static void Reset()
        {
            objects.Clear(); components.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear();
            scenes.Clear(); keysNext.Clear(); keysDown.Clear(); Log.Clear();
            now = fixedLeft = Time.fixedTime = 0;
            Time.timeScale = 1;
            frameCount = loadedLevel = 0;
            sceneToLoad = -1;
            HasQuit = false;
            PlayerPrefs.DeleteAll();
            RenderSettings.ambientIntensity = 1;
            Advertisements.Advertisement.Reset();
            Soomla.Store.SoomlaStore.Reset();
        }

        static List<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>().ToList();
        static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        // Calls a method by name, private ones too, passing value where it takes a parameter.
        internal static bool Call(MonoBehaviour b, string method, object value = null)
        {
            for (var type = b.GetType(); type != null; type = type.BaseType)
            {
                var m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method);
                if (m == null) continue;
                // An exception from the called method is rethrown, ending the frame and the run,
                // while Unity logs it and goes on with the next call.
                try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                return true;
            }
            return false;
        }

        internal static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
            c.frame = frameCount;
            c.resumeAt = c.routine.Current is WaitForSeconds w ? now + w.seconds : 0;
        }

        static void Remove(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var child in g.transform.children.ToList()) Remove(child.gameObject);
                foreach (var c in g.comps.ToList()) Remove(c);
                g.transform.parent = null;
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b && b.gameObject.activeInHierarchy) b.Disable();
                components.Remove(c);
                c.gameObject.comps.Remove(c);
            }
            o.destroyed = true;
        }

        static void Load()
        {
            int index = sceneToLoad;
            sceneToLoad = -1;
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) Remove(g);
            invokes.Clear();
            coroutines.Clear();
            loadedLevel = index;
            scenes[index].Value();
        }
    }

    public static class Application
    {
        public static int loadedLevel => Host.loadedLevel;
        public static string loadedLevelName => Host.loadedLevel < Host.scenes.Count ? Host.scenes[Host.loadedLevel].Key : "";

        public static void LoadLevel(string name) => LoadLevel(Host.scenes.FindIndex(s => s.Key == name), name);
        public static void LoadLevel(int index) => LoadLevel(index, "#" + index);
        static void LoadLevel(int index, string name)
        {
            if (index < 0 || index >= Host.scenes.Count)
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            else
                Host.sceneToLoad = index;
        }

        /// <summary>
        /// Only sets HasQuit, which stops Host.Run; a built Unity player would close.
        /// </summary>
        public static void Quit() => Host.HasQuit = true;
        /// <summary>
        /// Logs the address instead of opening it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float fixedTime { get; internal set; }
    }

    public enum KeyCode { Escape, P }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs live only in this dictionary until DeleteAll or Host.Reset; nothing is written to
        /// disk, unlike Unity, which keeps them between runs.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static float GetFloat(string key, float defaultValue = 0f) => prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
            Host.Log.Add(message + "");
        }
        /// <summary>
        /// Errors go through Log with an Error: prefix, so they land in Host.Log as plain text.
        /// </summary>
        public static void LogError(object message) => Log("Error: " + message);
    }
}
