// Stand-in for the Unity player: scenes, the frame loop, Invoke and coroutines, time, input, screen,
// PlayerPrefs, the log and Application. Engine is the host's side of it: the start registers the
// scene builders, boots the first scene, sets Input for a frame and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        /// <summary>What a player sees or hears, a line each.</summary>
        public static TextWriter output = Console.Out;
        public static bool quit { get; internal set; }
        internal static List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string pending;
        static bool awake;
        static double now;

        internal class Invocation
        {
            public readonly MonoBehaviour owner;
            public readonly string method;
            public readonly float repeat;
            public double at;
            public Invocation(MonoBehaviour owner, string method, float time, float repeat)
            {
                this.owner = owner; this.method = method; this.repeat = repeat; at = now + time;
            }
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double at;
        }

        /// <summary>Starts a new game: empty PlayerPrefs, time running, the given scene loaded.</summary>
        public static void Boot(string scene)
        {
            PlayerPrefs.values.Clear();
            Time.timeScale = 1;
            now = 0;
            quit = false;
            Load(scene);
        }

        static void Load(string scene)
        {
            objects = new List<GameObject>();
            invokes.Clear();
            routines.Clear();
            Physics.touching.Clear();
            awake = false;
            pending = null;
            Application.loadedLevelName = scene;
            output.WriteLine("scene " + scene);
            scenes[scene]();
            // Awake and OnEnable run once the scene is built whole.
            awake = true;
            foreach (var go in objects.Where(o => o.transform.parent == null).ToList())
                Toggle(go, true);
        }

        /// <summary>One frame at 50 frames a second.</summary>
        public static void Frame()
        {
            if (quit) return;
            now += 0.02 * Time.timeScale;
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics.Step();
            }
            Each("Update");
            foreach (var i in invokes.Where(i => i.at <= now + 1e-6).OrderBy(i => i.at).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.repeat < 0) invokes.Remove(i);
                else i.at += i.repeat;
                Call(i.owner, i.method);
            }
            foreach (var r in routines.Where(r => r.at <= now + 1e-6).ToList())
                if (routines.Contains(r)) Step(r);
            foreach (var a in Live<Animator>()) a.Step();
            GUI.drawn.Clear();
            Each("OnGUI");
            Input.mouseDown = Input.mouseUp = Input.escape = false;
            if (pending != null) Load(pending);
        }

        internal static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        static void Each(string method)
        {
            foreach (var b in Live<MonoBehaviour>())
            {
                if (!b.enabled || !b.gameObject.activeInHierarchy) continue;
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
                Call(b, method);
            }
        }

        /// <summary>Runs OnEnable (Awake first, once) or OnDisable on an object and its active children.</summary>
        internal static void Toggle(GameObject go, bool on)
        {
            if (!awake) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (on && go.activeInHierarchy && !b.enabled)
                {
                    if (!b.awake)
                    {
                        b.awake = true;
                        Call(b, "Awake");
                    }
                    if (!go.activeInHierarchy) continue;
                    b.enabled = true;
                    Call(b, "OnEnable");
                }
                else if (!on && b.enabled)
                {
                    b.enabled = false;
                    routines.RemoveAll(r => r.owner == b);
                    Call(b, "OnDisable");
                }
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) Toggle(child.gameObject, on);
        }

        /// <summary>Calls a script's method by name; a returned IEnumerator runs as a coroutine.</summary>
        internal static bool Call(MonoBehaviour b, string name, object value = null)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (m == null) return false;
            try
            {
                if (m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }) is IEnumerator e)
                    StartCoroutine(b, e);
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogError(ex.InnerException);
            }
            return true;
        }

        /// <summary>Calls the method on each behaviour of an active object; false when none has it.</summary>
        internal static bool Broadcast(GameObject go, string method, object value)
        {
            bool found = false;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (go.activeInHierarchy) found |= Call(b, method, value);
            return found;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.body.MoveNext()) routines.Remove(r);
            else r.at = now + (r.body.Current is WaitForSeconds w ? w.seconds : 0.01);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => 0.02f * timeScale;
    }

    public enum KeyCode { Escape = 27 }

    /// <summary>The start sets these for one frame; the frame clears the button and key flags.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseDown, mouseUp, escape;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyUp(KeyCode key) => key == KeyCode.Escape && escape;
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 800;
    }

    /// <summary>Kept in memory for the run of the program.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? (int)v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out var v) ? (string)v : "";
        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("error: " + message);
        /// <summary>Draws only in the editor's scene view, so it does nothing here.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        /// <summary>The scene is swapped at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.pending = name;
        public static void Quit()
        {
            Engine.output.WriteLine("quit");
            Engine.quit = true;
        }
    }
}
