// Stand-in for Unity's script lifecycle: messages found by reflection (Awake, OnEnable, Start, Update,
// OnDisable, OnDestroy, ...), coroutines and yield instructions, Invoke, Destroy at the end of the
// frame, Time, and the frame itself (Loop.Frame), which the player (Player.cs) drives.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>Something that finishes later (a web request, a scene load); a coroutine yielding it waits until isDone.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        internal float prog;
        public virtual bool isDone => done;
        public virtual float progress => prog;
        public bool allowSceneActivation { get; set; } = true;
        internal void Finish() { prog = 1; done = true; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;
    }

    /// <summary>Runs actions on the loop thread at the start of the next frame; safe to call from any thread.</summary>
    internal static class MainThread
    {
        static readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
        public static void Post(Action a) { queue.Enqueue(a); }
        internal static void Drain()
        {
            int n = queue.Count;
            while (n-- > 0 && queue.TryDequeue(out Action a)) Lifecycle.Guard(a);
        }
    }

    /// <summary>
    /// This stub's Time has only time, deltaTime, timeScale and frameCount. Unity's Time also
    /// offers unscaled and real time, such as unscaledDeltaTime and realtimeSinceStartup, and the
    /// fixed step fixedDeltaTime.
    /// </summary>
    public static class Time
    {
        internal static Stopwatch clock = Stopwatch.StartNew();
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    internal static class Lifecycle
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The most derived instance method of that name, public or not.</summary>
        internal static MethodInfo Find(Type t, string name)
        {
            lock (cache)
            {
                if (cache.TryGetValue((t, name), out MethodInfo m)) return m;
                for (Type b = t; b != null && m == null && b != typeof(MonoBehaviour); b = b.BaseType)
                    m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
                         .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                return cache[(t, name)] = m;
            }
        }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e); }
        }

        /// <summary>Calls the message if the behaviour has it; an IEnumerator result starts as a coroutine.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg = null, bool passArg = false)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return false;
            Guard(() =>
            {
                var ps = m.GetParameters();
                object r = m.Invoke(mb, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
                if (r is IEnumerator ie && mb.go != null && mb.go.Live) mb.StartCoroutine(ie);
            });
            return true;
        }

        internal static Component Create(Type t)
        {
            if (t.IsAbstract) throw new ArgumentException("Cannot add component of abstract type " + t.Name);
            return (Component)Activator.CreateInstance(t, true);
        }

        internal static void MarkScene(GameObject go)
        {
            go.inScene = true;
            foreach (Transform c in go.transform.children) MarkScene(c.gameObject);
        }

        /// <summary>A component added to a live object: Awake then OnEnable.</summary>
        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.awoken) return;
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.go.Live) Call(mb, "OnEnable");
        }

        /// <summary>The object has just become active in the scene: Awake/OnEnable down its live subtree.</summary>
        internal static void Activate(GameObject go)
        {
            if (!go.Live) return;
            foreach (Component c in go.comps.ToArray())
            {
                if (!go.Live) return;
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (!mb.awoken) Awaken(mb);
                else if (mb.enabled) Call(mb, "OnEnable");
            }
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject.selfActive && t.m_parent == go.transform) Activate(t.gameObject);
        }

        /// <summary>The object has just become inactive: OnDisable down the subtree that was live; its coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.comps.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
                {
                    Coroutines.StopAll(mb);
                    if (mb.enabled) Call(mb, "OnDisable");
                }
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject.selfActive) Deactivate(t.gameObject);
        }

        internal static void EnabledChanged(Behaviour b, bool on)
        {
            if (!(b is MonoBehaviour mb)) return;
            if (on && !mb.awoken) Awaken(mb);
            else if (mb.awoken) Call(mb, on ? "OnEnable" : "OnDisable");
        }

        /// <summary>Every live, enabled, awoken MonoBehaviour in hierarchy order.</summary>
        internal static List<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject r in Loop.Roots()) Collect(r, list);
            return list;
        }
        static void Collect(GameObject go, List<MonoBehaviour> list)
        {
            if (!go.selfActive || go.destroyed) return;
            foreach (Component c in go.comps) if (c is MonoBehaviour mb && mb.enabled && mb.awoken && !mb.destroyed) list.Add(mb);
            foreach (Transform t in go.transform.children) Collect(t.gameObject, list);
        }

        internal static void Broadcast(string message, object arg = null)
        {
            foreach (MonoBehaviour mb in LiveBehaviours()) if (mb.isActiveAndEnabled) Call(mb, message, arg, true);
        }
    }

    internal static class Coroutines
    {
        internal static List<Coroutine> all = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (mb.go == null || !mb.go.Live || mb.destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, root = routine };
            co.stack.Push(routine);
            all.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.wait = null;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator ie) { co.stack.Push(ie); continue; }
                co.wait = y;
                co.frame = Time.frameCount;
                if (y is WaitForSeconds w) co.until = Time.time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            switch (w)
            {
                case WaitForSeconds _: return Time.time >= co.until && co.frame < Time.frameCount;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.done;
                default: return co.frame < Time.frameCount;
            }
        }

        internal static void Run(bool endOfFrame)
        {
            foreach (Coroutine co in all.ToArray())
            {
                if (co.done) continue;
                if (co.owner == null || !co.owner.go.Live) { co.done = true; continue; }
                if (Ready(co, endOfFrame)) Step(co);
            }
            all.RemoveAll(c => c.done);
        }

        internal static void Stop(MonoBehaviour mb, Coroutine co, IEnumerator routine)
        {
            foreach (Coroutine c in all)
                if (c.owner == mb && (co != null && c == co || routine != null && c.root == routine)) c.done = true;
        }
        internal static void StopAll(MonoBehaviour mb)
        {
            foreach (Coroutine c in all) if ((object)c.owner == mb) c.done = true;
        }
    }

    /// <summary>The engine's scene state and one frame of the player loop.</summary>
    internal static class Loop
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<(float due, Action a)> timers = new List<(float, Action)>();
        internal static bool quitRequested, quit;
        static double lastFrame;

        internal static void Reset()
        {
            foreach (GameObject r in roots.ToArray()) DestroyNow(r);
            roots.Clear(); destroyQueue.Clear(); timers.Clear(); Coroutines.all.Clear();
            quitRequested = quit = false;
            Time.clock.Restart(); Time.time = 0; Time.frameCount = 0; lastFrame = 0;
        }

        internal static List<GameObject> Roots() => roots;
        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) => roots.Remove(go);
        internal static IEnumerable<GameObject> AllObjects()
        {
            var stack = new Stack<Transform>(roots.Select(r => r.transform).Reverse());
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (t.go.destroyed) continue;
                yield return t.go;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        internal static void QueueDestroy(Object o) { if (!destroyQueue.Contains(o)) destroyQueue.Add(o); }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.Live) Lifecycle.Deactivate(go);
                DestroyTree(go);
                if (go.tf.m_parent != null) go.tf.m_parent.children.Remove(go.tf);
                else roots.Remove(go);
            }
            else if (o is Transform t) DestroyNow(t.gameObject);
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken && c.go != null)
                {
                    Coroutines.StopAll(mb);
                    if (mb.enabled && c.go.Live) Lifecycle.Call(mb, "OnDisable");
                    Lifecycle.Call(mb, "OnDestroy");
                }
                c.go?.comps.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform t in go.transform.children.ToArray()) DestroyTree(t.gameObject);
            foreach (Component c in go.comps.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) { Coroutines.StopAll(mb); Lifecycle.Call(mb, "OnDestroy"); }
                c.destroyed = true;
            }
            go.destroyed = true;
        }

        /// <summary>Calls the method after time seconds (it still runs if the behaviour was disabled, not if destroyed).</summary>
        internal static void Invoke(MonoBehaviour mb, string method, float time)
        {
            if (Lifecycle.Find(mb.GetType(), method) == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called."); return; }
            After(time, () => { if (mb != null) Lifecycle.Call(mb, method); });
        }
        internal static void After(float time, Action a) => timers.Add((Time.time + time, a));

        static void RunTimers()
        {
            foreach (var t in timers.Where(x => x.due <= Time.time).OrderBy(x => x.due).ToArray())
            {
                timers.Remove(t);
                Lifecycle.Guard(t.a);
            }
        }

        /// <summary>One frame: posted work, scene load, Start, Update, timers, coroutines, LateUpdate, end of frame, destroys.</summary>
        internal static void Frame()
        {
            double now = Time.clock.Elapsed.TotalSeconds;
            float dt = Time.frameCount == 0 ? 0f : (float)Math.Min(now - lastFrame, 1.0 / 3);
            lastFrame = now;
            Time.frameCount++;
            Time.deltaTime = dt * Time.timeScale; Time.time += Time.deltaTime;

            MainThread.Drain();
            SceneManager.ApplyPending();
            var live = Lifecycle.LiveBehaviours();
            foreach (MonoBehaviour mb in live)
                if (!mb.started && mb.isActiveAndEnabled) { mb.started = true; Lifecycle.Call(mb, "Start"); }
            // Only Start and Update are called on behaviours in this stub's frame, and LateUpdate
            // and FixedUpdate never run. Unity calls LateUpdate after Update on every frame and
            // FixedUpdate on its fixed timestep.
            foreach (MonoBehaviour mb in live) if (mb.isActiveAndEnabled && mb.started) Lifecycle.Call(mb, "Update");
            RunTimers();
            Coroutines.Run(false);
            U2D.SpriteAtlasManager.RaiseRequests();
            Coroutines.Run(true);
            while (destroyQueue.Count > 0)
            {
                Object[] q = destroyQueue.ToArray(); destroyQueue.Clear();
                foreach (Object o in q) DestroyNow(o);
            }
            if (quitRequested && !quit)
            {
                quit = true;
                Lifecycle.Broadcast("OnApplicationQuit");
                PlayerPrefs.Save();
                foreach (GameObject r in roots.ToArray()) DestroyNow(r);
            }
        }
    }
}
