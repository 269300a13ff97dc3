// Stand-in for Unity's SceneManagement (scenes by build index; the start names them) and for
// UnityEngine.Events (UnityEvent, UnityAction).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int index;
        public string name => SceneManager.NameOf(index);
        public int buildIndex => index;
    }

    public static class SceneManager
    {
        internal static string[] names = new string[0];
        static Scene active = new Scene { index = 0 };
        class Pending { public int index; public LoadSceneMode mode; public AsyncOperation op; }
        static readonly List<Pending> pending = new List<Pending>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static string NameOf(int i) => i >= 0 && i < names.Length ? names[i] : "Scene" + i;
        internal static void Reset(string[] sceneNames)
        {
            names = sceneNames ?? new string[0]; active = new Scene { index = 0 }; pending.Clear();
            sceneLoaded = null;
        }

        public static Scene GetActiveScene() => active;

        /// <summary>Takes effect at the start of the next frame.</summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            // Any index is queued without a check, and LoadSceneAsync does the same. An index
            // outside the build still loads here under the name Scene plus the index, while Unity
            // logs an error and loads nothing.
            pending.Add(new Pending { index = sceneBuildIndex, mode = mode });
        }

        /// <summary>Progress climbs to 0.9 over a few frames; the scene then loads once allowSceneActivation is true.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            pending.Add(new Pending { index = sceneBuildIndex, mode = mode, op = op });
            return op;
        }

        internal static void ApplyPending()
        {
            if (pending.Count == 0) return;
            Pending p = pending[0];
            if (p.op != null)
            {
                if (p.op.prog < 0.9f) { p.op.prog = Math.Min(0.9f, p.op.prog + 0.3f); return; }
                if (!p.op.allowSceneActivation) return;
            }
            pending.RemoveAt(0);
            if (p.mode == LoadSceneMode.Single)
            {
                // Only the old roots are removed. Nothing here creates the new scene's objects,
                // which Unity would load from the scene itself, so any content must come from
                // sceneLoaded or OnLevelWasLoaded handlers.
                foreach (GameObject r in Loop.Roots().ToArray()) if (!r.keep) Loop.DestroyNow(r);
                active = new Scene { index = p.index };
            }
            Debug.Log("[Scene] loaded " + p.index + " " + NameOf(p.index));
            Lifecycle.Broadcast("OnLevelWasLoaded", p.index);
            sceneLoaded?.Invoke(new Scene { index = p.index }, p.mode);
            p.op?.Finish();
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> calls = new List<Delegate>();
        protected Delegate[] Snapshot() => calls.ToArray();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (UnityAction a in Snapshot()) a(); }
    }
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke(T0 a0) { foreach (UnityAction<T0> a in Snapshot()) a(a0); }
    }
}
