// Stand-in for the Unity engine, not Unity itself: a small frame loop that plays the engine's part
// for the host (the example and the tests), with the time, input and log that the scripts read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        /// <summary>Advances with the frames, not with the wall clock.</summary>
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Input
    {
        /// <summary>Set by the host: the button is held, at this screen pixel.</summary>
        public static bool mouseHeld;
        public static Vector3 mousePosition;
        static bool down, up, wasHeld;

        public static bool GetMouseButtonDown(int button) => button == 0 && down;

        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        internal static void NextFrame()
        {
            down = mouseHeld && !wasHeld;
            up = !mouseHeld && wasHeld;
            wasHeld = mouseHeld;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// The frame loop. The host adds its scene's objects, sets Input, and steps frames. Each step:
    /// Start on new active scripts, trigger messages, Update, coroutines, then the destroys due.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float at, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static int frame;

        /// <summary>The objects in the scene.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Puts the objects and their children in the scene, then runs their Awake.</summary>
        public static void Add(params GameObject[] roots)
        {
            var entering = roots.SelectMany(Tree).ToList();
            foreach (var g in entering)
            {
                g.inScene = true;
                objects.Add(g);
            }
            foreach (var c in entering.SelectMany(g => g.components).ToList())
            {
                Send(c, "Awake");
            }
        }

        /// <summary>Plays one frame of seconds.</summary>
        public static void Step(float seconds)
        {
            frame++;
            Time.deltaTime = seconds;
            Time.time += seconds;
            Time.realtimeSinceStartup += seconds;
            Input.NextFrame();
            foreach (var script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            Triggers();
            foreach (var script in Scripts().Where(s => s.started && s.gameObject.activeInHierarchy))
            {
                Send(script, "Update");
            }
            foreach (var r in routines.ToList())
            {
                if (!r.owner || (r.frame < frame && Time.time >= r.at))
                {
                    routines.Remove(r);
                    if (r.owner)
                    {
                        Resume(r.owner, r.routine);
                    }
                }
            }
            var due = doomed.Where(d => d.at <= Time.time).ToList();
            doomed.RemoveAll(d => d.at <= Time.time);
            due.ForEach(d => Remove(d.obj));
        }

        /// <summary>Empties the scene and sets time and input back to their start.</summary>
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            doomed.Clear();
            touching.Clear();
            frame = 0;
            Time.deltaTime = Time.time = Time.realtimeSinceStartup = 0;
            Input.mouseHeld = false;
            Input.mousePosition = default;
            Input.NextFrame();
        }

        internal static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.SelectMany(t => Tree(t.gameObject)));

        static List<MonoBehaviour> Scripts() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        internal static IEnumerable<Collider2D> Colliders() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>());

        /// <summary>Calls the script's method of that name, private ones too, if it has one.</summary>
        internal static void Send(Component c, string name, params object[] args)
        {
            var key = (c.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                methods[key] = method = c is MonoBehaviour
                    ? key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    : null;
            }
            method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
                routines.Add((owner, routine, Time.time + wait, frame));
            }
        }

        internal static void Destroy(Object obj, float t) => doomed.Add((obj, Time.time + t));

        /// <summary>In the frame where two colliders of different objects start to overlap, both hear of it.</summary>
        static void Triggers()
        {
            var colliders = Colliders().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    if (a.gameObject != b.gameObject && a.Overlaps(b) && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        a.gameObject.components.ToList().ForEach(s => Send(s, "OnTriggerEnter2D", b));
                        b.gameObject.components.ToList().ForEach(s => Send(s, "OnTriggerEnter2D", a));
                    }
                }
            }
            touching = now;
        }

        static void Remove(Object obj)
        {
            if (obj is GameObject g && g)
            {
                foreach (var o in Tree(g).ToList())
                {
                    o.destroyed = true;
                    o.components.ForEach(c => c.destroyed = true);
                    objects.Remove(o);
                }
                g.transform.parentT?.children.Remove(g.transform);
            }
        }
    }
}
