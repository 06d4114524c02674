// Stand-in for the Unity engine: the player loop (scripts' lifecycle, coroutines, scene loading),
// input, Debug and the report of what a player would see and hear. The start drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;
        static int frames;
        static bool building;
        internal static AsyncOperation loading;
        static readonly List<Routine> routines = new List<Routine>();

        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resume;
        }

        /// <summary>Game time of the current frame, in seconds.</summary>
        internal static float time { get; private set; }

        public static void Print(string text) => Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,7:0.00}  {1}", time, text));

        /// <summary>Runs one frame: scene loading, Start, FixedUpdate, physics, Update, animations, coroutines.</summary>
        public static void Frame()
        {
            time = frames++ * frameTime;
            if (loading != null) Load();
            foreach (var video in Object.FindObjectsOfType<VideoPlayer>()) video.Tick();
            var behaviours = GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
            foreach (var b in behaviours.Where(b => !b.started && Active(b))) { b.started = true; Call(b, "Start"); }
            foreach (var b in behaviours.Where(b => b.started && Active(b))) Call(b, "FixedUpdate");
            Physics.Step();
            foreach (var b in behaviours.Where(b => b.started && Active(b))) Call(b, "Update");
            foreach (var animator in Object.FindObjectsOfType<Animator>()) animator.Tick();
            foreach (var r in routines.ToArray())
            {
                if (!Active(r.owner) || time >= r.resume - 0.001f && !Step(r)) routines.Remove(r);
            }
            Report.Flush();
        }

        /// <summary>Progress rises to 0.9 over three frames; on the next the old scene makes way for the new one.</summary>
        static void Load()
        {
            var operation = loading;
            if (operation.progress < 0.9f)
            {
                operation.progress = ++operation.steps >= 3 ? 0.9f : operation.steps * 0.3f;
                return;
            }
            loading = null;
            SceneManager.LoadScene(operation.scene);
            operation.progress = 1;
            operation.isDone = true;
        }

        internal static void Build(Action builder)
        {
            foreach (var g in GameObject.all.ToArray()) Object.Destroy(g);
            routines.Clear();
            building = true;
            builder();
            building = false;
            Report.Clear();
            foreach (var g in GameObject.all.Where(g => g.transform.parent == null).ToArray()) Awaken(g);
        }

        static bool Active(Component c) => c && c.gameObject && c.gameObject.activeInHierarchy;

        /// <summary>Calls Awake on the active behaviours of the object and its children that have had none.</summary>
        internal static void Awaken(GameObject g)
        {
            if (building || !g.activeInHierarchy) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray())
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (Transform child in g.transform) Awaken(child.gameObject);
        }

        /// <summary>Calls a script's method of that name without parameters, if it has one.</summary>
        internal static void Call(object target, string method)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m != null) Guard(() => m.Invoke(target, null));
        }

        /// <summary>Prints a script's exception with its type and message, and goes on, as Unity does.</summary>
        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException) e = e.InnerException;
                Print(e.GetType().Name + ": " + e.Message);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            if (Step(routine)) routines.Add(routine);
        }

        /// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
        static bool Step(Routine r)
        {
            bool more = false;
            Guard(() => more = r.body.MoveNext());
            r.resume = time + (r.body.Current is WaitForSeconds wait ? wait.seconds : frameTime / 2);
            return more;
        }
    }

    /// <summary>Collects the changes of a frame and prints, at its end, those whose value differs from the frame's start.</summary>
    internal static class Report
    {
        sealed class Note
        {
            public object owner;
            public string label, was, now;
        }

        static readonly List<Note> notes = new List<Note>();

        internal static void Set(object owner, string label, object was, object now)
        {
            var note = notes.Find(n => n.owner == owner && n.label == label);
            if (note == null) notes.Add(note = new Note { owner = owner, label = label, was = Text(was) });
            note.now = Text(now);
        }

        /// <summary>Something that happens each time, such as a sound started.</summary>
        internal static void Event(string text) => Set(new object(), text, null, "");

        static string Text(object value) =>
            value == null ? "none" : value is float f ? f.ToString("0.###", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);

        internal static void Flush()
        {
            foreach (var n in notes.Where(n => n.was != n.now)) Engine.Print(n.label + n.now);
            Clear();
        }

        internal static void Clear() => notes.Clear();
    }

    public enum KeyCode { Space, Return, Escape, LeftShift, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, A, D, F, G, S, W, Mouse0, Mouse1 }

    /// <summary>The start sets the keys held and newly pressed, and the pointer, for each frame.</summary>
    public static class Input
    {
        public static HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        public static float mouseX;
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKey(string name) => GetKey(Enum.Parse<KeyCode>(name, true));
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        public static float GetAxis(string axis) => axis switch
        {
            "Horizontal" => Pair(KeyCode.D, KeyCode.A),
            "Vertical" => Pair(KeyCode.W, KeyCode.S),
            "Mouse X" => mouseX,
            _ => throw new ArgumentException("Input Axis " + axis + " is not setup."),
        };

        static float Pair(KeyCode plus, KeyCode minus) => (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0);
    }

    public enum CursorLockMode { None, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Screen
    {
        public const int width = 1920, height = 1080;
    }

    public static class Debug
    {
        static string last;

        /// <summary>Prints the message; a run of equal messages prints once.</summary>
        public static void Log(object message)
        {
            string text = Convert.ToString(message, CultureInfo.InvariantCulture);
            if (text != last) Engine.Print(text);
            last = text;
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        internal int scene, steps;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene builders by build index; the start registers them.</summary>
        public static readonly List<Action> scenes = new List<Action>();

        public static void LoadScene(int index)
        {
            Engine.Build(scenes[index]);
            Engine.Print("scene " + index + " loaded");
        }

        public static AsyncOperation LoadSceneAsync(int index) => Engine.loading = new AsyncOperation { scene = index };
    }
}
