// Stand-in for the DOTween Unity plug-in (DG.Tweening): tweens of transform positions and scales
// (straight or along a path) and sequences of them, advanced each frame over real time by a hidden
// object, eased, calling OnComplete at their end and dying with their target.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only three eases exist in this stub, while DOTween defines many more, such as InQuad and
    /// InOutSine.
    /// </summary>
    public enum Ease { Linear, OutQuad, OutBack }
    public enum PathType { Linear, CatmullRom }
    /// <summary>
    /// Only Ignore exists here, and DOLocalPath never reads the mode. DOTween also offers Full3D,
    /// TopDown2D and Sidescroller2D, which orient the target along the path.
    /// </summary>
    public enum PathMode { Ignore }

    public abstract class Tween
    {
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool killed, complete, nested;

        /// <summary>Advances by dt; returns the time left over past the end once complete, else -1.</summary>
        internal abstract float Step(float dt);

        internal float Done(float left)
        {
            complete = true;
            if (onComplete != null) onComplete();
            return left;
        }
    }

    public class Tweener : Tween
    {
        readonly Object target;
        readonly float duration;
        readonly Func<Vector3> get;
        readonly Action<Vector3> set;
        readonly Func<Vector3, Func<float, Vector3>> plan;
        Func<float, Vector3> at;
        float elapsed;

        // plan turns the value at the tween's start into the value at each eased fraction.
        internal Tweener(Object target, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Func<float, Vector3>> plan)
        {
            this.target = target; this.duration = duration; this.get = get; this.set = set; this.plan = plan;
            DOTween.Add(this);
        }

        internal override float Step(float dt)
        {
            if (target == null) { killed = true; return -1; }
            if (at == null) at = plan(get());
            elapsed += dt;
            float f = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
            set(at(Eased(ease, f)));
            return f < 1 ? -1 : Done(elapsed - Math.Max(duration, 0));
        }

        static float Eased(Ease e, float t)
        {
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.OutBack: const float s = 1.70158f; t -= 1; return t * t * ((s + 1) * t + s) + 1;
                default: return t * (2 - t);
            }
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();
        int index;

        internal Sequence() { DOTween.Add(this); }

        public Sequence Append(Tween t)
        {
            t.nested = true;
            items.Add(t);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback) { return Append(new Call(callback)); }

        internal override float Step(float dt)
        {
            for (; index < items.Count; index++)
            {
                dt = items[index].Step(dt);
                if (items[index].killed) { killed = true; return -1; }
                if (dt < 0) return -1;
            }
            return Done(dt);
        }

        class Call : Tween
        {
            readonly TweenCallback cb;
            internal Call(TweenCallback cb) { this.cb = cb; }
            internal override float Step(float dt) { if (cb != null) cb(); complete = true; return dt; }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();
        static GameObject host;

        public static Sequence Sequence() { return new Sequence(); }

        internal static void Add(Tween t)
        {
            if (host == null)
            {
                running.Clear(); // tweens of an engine that was reset
                host = new GameObject("[DOTween]");
                host.hideFlags = HideFlags.HideInHierarchy;
                host.AddComponent<TweenDriver>();
                Object.DontDestroyOnLoad(host);
            }
            running.Add(t);
        }

        internal static void Update(float dt)
        {
            running.RemoveAll(t => t.nested);
            foreach (Tween t in running.ToArray())
                if (!t.nested && !t.killed && !t.complete) t.Step(dt);
            running.RemoveAll(t => t.nested || t.killed || t.complete);
        }
    }

    /// <summary>The hidden object's behaviour: advances every running tween once a frame.</summary>
    internal class TweenDriver : MonoBehaviour
    {
        void Update() { DOTween.Update(Time.deltaTime); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Snap(Vector3 v, bool snap)
        {
            return snap ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
        }

        static Tweener To(Transform t, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            return new Tweener(t, duration, get, set, s => e => Vector3.LerpUnclamped(s, end, e));
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return To(t, duration, () => t.localPosition, v => t.localPosition = Snap(v, snapping), endValue);
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return To(t, duration, () => new Vector3(t.localPosition.x, 0, 0),
                v => t.localPosition = new Vector3(snapping ? Mathf.Round(v.x) : v.x, t.localPosition.y, t.localPosition.z),
                new Vector3(endValue, 0, 0));
        }

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping = false)
        {
            return To(t, duration, () => t.anchoredPosition, v => t.anchoredPosition = Snap(v, snapping), endValue);
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return To(t, duration, () => t.localScale, v => t.localScale = v, endValue);
        }

        /// <summary>Moves the local position from where it is at the start through each point, at an
        /// even speed along the path; the path is measured with resolution samples per segment.</summary>
        public static Tweener DOLocalPath(this Transform t, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            return new Tweener(t, duration, () => t.localPosition, v => t.localPosition = v,
                s => PathAt(s, path, pathType == PathType.CatmullRom, Math.Max(resolution, 1)));
        }

        static Func<float, Vector3> PathAt(Vector3 start, Vector3[] path, bool curve, int res)
        {
            var p = new List<Vector3> { start };
            p.AddRange(path);
            int segs = p.Count - 1;
            if (segs == 0) return e => start;
            Func<float, Vector3> point = u =>
            {
                int i = Math.Min((int)u, segs - 1);
                float f = u - i;
                Vector3 a = p[Math.Max(i - 1, 0)], b = p[i], c = p[i + 1], d = p[Math.Min(i + 2, segs)];
                if (!curve) return Vector3.LerpUnclamped(b, c, f);
                return 0.5f * (2 * b + (c - a) * f + (2 * a - 5 * b + 4 * c - d) * (f * f) + (3 * b - a - 3 * c + d) * (f * f * f));
            };
            // Arc length at each sample, so an eased fraction maps to a fraction of the distance.
            int n = segs * res;
            var len = new float[n + 1];
            for (int k = 1; k <= n; k++)
                len[k] = len[k - 1] + Vector3.Distance(point((k - 1) / (float)res), point(k / (float)res));
            return e =>
            {
                if (len[n] <= 0) return p[segs];
                float want = Mathf.Clamp01(e) * len[n];
                int k = Array.BinarySearch(len, want);
                if (k >= 0) return point(k / (float)res);
                k = ~k;
                if (k > n) return p[segs];
                float f = (want - len[k - 1]) / (len[k] - len[k - 1]);
                return point((k - 1 + f) / res);
            };
        }
    }
}
