// Stand-in for the Unity engine: the player loop, scenes, time, input and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    /// <summary>
    /// The engine's frame loop, which Unity's player runs and here the host program and the tests
    /// drive: a frame is 1/60 s of real time.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject obj, double at)> destroys = new List<(GameObject, double)>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly List<Action> nextFrame = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static double time;
        internal static long frame;
        static long fixedSteps;
        internal static int scene = -1, pending = -1;
        static bool building;

        /// <summary>Registers the next scene in build order, as a name and the method that builds it.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Takes a built hierarchy out of every scene: it never runs and scene loads keep it.</summary>
        public static GameObject Prefab(GameObject root)
        {
            foreach (var go in Tree(root)) { go.isPrefab = true; objects.Remove(go); }
            return root;
        }

        /// <summary>A key press, seen by Input.GetKeyDown during the next frame.</summary>
        public static void Press(KeyCode key) => keys.Add(key);

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Frame();
        }

        /// <summary>
        /// One frame: the ads' callbacks due, the fixed steps (each a FixedUpdate and a physics step)
        /// for the scaled time gone by, Start, Update, coroutines, LateUpdate, then the due Destroys
        /// and a pending scene load.
        /// </summary>
        public static void Frame()
        {
            frame++;
            var due = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (var call in due) call();
            float dt = Time.timeScale / 60f;
            time += dt;
            while ((fixedSteps + 1) * (double)Time.fixedDeltaTime <= time + 1e-7)
            {
                fixedSteps++;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = dt;
            Broadcast("Start");
            Broadcast("Update");
            foreach (var co in routines.ToList())
            {
                if (!co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (co.last < frame && time + 1e-7 >= co.until) co.Step();
            }
            routines.RemoveAll(c => c.done);
            Broadcast("LateUpdate");
            keys.Clear();
            DestroyDue();
            if (pending >= 0) Load();
        }

        static void DestroyDue()
        {
            foreach (var d in destroys.Where(d => d.at <= time + 1e-7).ToList())
            {
                destroys.Remove(d);
                Kill(d.obj);
            }
        }

        /// <summary>Every object and prefab gone, PlayerPrefs empty, timeScale 1: a fresh start for a test.</summary>
        public static void Reset()
        {
            foreach (var go in objects) go.destroyed = true;
            objects.Clear(); destroys.Clear(); routines.Clear(); scenes.Clear(); keys.Clear(); nextFrame.Clear();
            scene = pending = -1;
            time = fixedSteps = 0;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
            Physics2D.contacts.Clear();
            Advertisement.Ready = true;
            Advertisement.Result = ShowResult.Finished;
        }

        /// <summary>Destroys all but the kept objects, builds the scene, then wakes and starts it.</summary>
        static void Load()
        {
            foreach (var go in objects.ToList()) if (!go.transform.root.gameObject.kept) Kill(go);
            scene = pending;
            pending = -1;
            building = true;
            scenes[scene].build();
            building = false;
            foreach (var go in objects.ToList()) Awaken(go);
            Broadcast("Start");
            DestroyDue();
        }

        static void Kill(GameObject root)
        {
            root.transform.SetParent(null);
            foreach (var go in Tree(root)) { go.destroyed = true; objects.Remove(go); }
        }

        internal static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        /// <summary>Awake, once, for each script of an active object, unless a scene is being built.</summary>
        internal static void Awaken(GameObject root)
        {
            if (building) return;
            foreach (var go in Tree(root).Where(g => g.activeInHierarchy))
                foreach (var mb in go.components.OfType<MonoBehaviour>().Where(m => !m.awoken).ToList())
                {
                    mb.awoken = true;
                    Call(mb, "Awake", null);
                }
        }

        static void Broadcast(string message)
        {
            foreach (var go in objects.ToList()) Send(go, message);
        }

        /// <summary>A message by name to every enabled script of an active object, started first.</summary>
        internal static void Send(GameObject go, string message, object arg = null)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!mb.enabled || !go.activeInHierarchy) continue;
                if (!mb.started) { mb.started = true; Call(mb, "Start", null); }
                if (message != "Start") Call(mb, message, arg);
            }
        }

        static void Call(MonoBehaviour mb, string name, object arg)
        {
            if (!methods.TryGetValue((mb.GetType(), name), out MethodInfo m))
                methods[(mb.GetType(), name)] = m = mb.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double until;
        internal long last;
        internal bool done;

        internal void Step()
        {
            last = PlayerLoop.frame;
            done = !routine.MoveNext();
            until = routine.Current is WaitForSeconds w ? PlayerLoop.time + w.seconds : 0;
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
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode { B, P, R, Space, Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => PlayerLoop.keys.Contains(key);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(int index) => PlayerLoop.pending = index;
        public static void LoadScene(string name) => PlayerLoop.pending = PlayerLoop.scenes.FindIndex(s => s.name == name);
        public static Scene GetActiveScene() => new Scene { name = PlayerLoop.scenes[PlayerLoop.scene].name, buildIndex = PlayerLoop.scene };
    }
}
