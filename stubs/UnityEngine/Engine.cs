// Stand-in for the game engine's player loop (not an engine API): it holds the loaded scene, sends the
// scripts' messages, runs their coroutines frame by frame and loads scenes by name. The start (host/)
// registers a builder for each scene and drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double resumeAt;
        }

        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Action> nextFrame = new List<Action>();
        internal static string pendingLoad;
        static double time;
        static bool playing;

        /// <summary>Set by Application.Quit: the start stops reading commands.</summary>
        public static bool quit;

        public static IEnumerable<GameObject> Objects => scene;

        public static IDictionary<string, int> Prefs => PlayerPrefs.Prefs;

        public static void Register(string sceneName, Action builder)
        {
            builders[sceneName] = builder;
        }

        /// <summary>Starts the game afresh with its first scene.</summary>
        public static void Boot(string firstScene)
        {
            nextFrame.Clear();
            quit = false;
            time = 0;
            Time.timeScale = 1f;
            Load(firstScene);
        }

        public static void PressKey(KeyCode key)
        {
            Input.next.Add(key);
        }

        /// <summary>Runs one frame that lasts the given unscaled seconds; true when it ended by loading a scene.</summary>
        public static bool Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            Input.down = Input.next;
            Input.next = new HashSet<KeyCode>();
            Action[] calls = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action call in calls)
                call();
            StartPending();
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.gameObject.activeInHierarchy)
                    Send(b, "Update");
            foreach (Routine r in routines.ToArray())
                if (routines.Contains(r) && time >= r.resumeAt)
                    Step(r);
            if (pendingLoad == null)
                return false;
            Load(pendingLoad);
            return true;
        }

        static void Load(string name)
        {
            foreach (GameObject go in scene.Where(g => g.transform.parent == null).ToList())
                go.SetActive(false);
            routines.Clear();
            pendingLoad = null;
            playing = false;
            scene = new List<GameObject>();
            Application.loadedLevelName = name;
            builders[name]();
            playing = true;
            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour b in all)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (MonoBehaviour b in all)
                Send(b, "OnEnable");
            StartPending();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
        }

        static void StartPending()
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
        }

        /// <summary>Calls the named message on a script, private ones included, when it has one.</summary>
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && m.GetParameters().Length == args.Length)
                m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>The object turned active or inactive in the hierarchy: its scripts and those of its active children hear of it.</summary>
        internal static void Toggled(GameObject go, bool on)
        {
            if (!playing)
                return;
            foreach (MonoBehaviour b in Within(go).ToList())
            {
                if (on && !b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                Send(b, on ? "OnEnable" : "OnDisable");
                if (!on)
                    routines.RemoveAll(r => r.owner == b);
            }
        }

        static IEnumerable<MonoBehaviour> Within(GameObject go)
        {
            return go.GetComponents<MonoBehaviour>().Concat(go.transform.children
                .Where(c => c.gameObject.activeSelf).SelectMany(c => Within(c.gameObject)));
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (r.steps.MoveNext())
                r.resumeAt = time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
            else
                routines.Remove(r);
        }
    }
}
