// Stand-in for DOTween and DOTween Pro (DG.Tweening): tweens that move their targets a little
// every frame by Time.deltaTime, with eases, From, delays, loops, callbacks, sequences, paths and
// DOTweenPath. Written from the game's calls; only the members the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    /// <summary>
    /// Only these six eases exist here, so their int values differ from DOTween's, whose Ease list
    /// puts the sine eases between Linear and InQuad.
    /// </summary>
    public enum Ease { Unset, Linear, InQuad, OutQuad, InBack, OutBack }
    public enum LoopType { Restart, Yoyo }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsed, overshoot = 1.70158f;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal TweenCallback<int> onWaypointChange;
        internal bool killed, paused, started;

        protected Tween() => TweenManager.Add(this);

        /// <summary>
        /// With infinite loops (-1) this returns one cycle's length, while DOTween returns Infinity
        /// when loops are included.
        /// </summary>
        public float Duration(bool includeLoops = true) => includeLoops && loops > 1 ? duration * loops : duration;
        internal float FullDuration => loops < 0 ? float.PositiveInfinity : delay + duration * loops;

        internal virtual void Startup() { }
        internal virtual void Apply(float eased) { }
        internal virtual void Kill() => killed = true;

        internal void Advance(float dt)
        {
            if (killed || paused) return;
            elapsed += dt;
            if (elapsed < delay) return;
            if (!started) { started = true; Startup(); }
            float t = elapsed - delay;
            int loop = duration > 0 ? (int)(t / duration) : int.MaxValue;
            bool complete = loops >= 0 && loop >= loops;
            float p = complete ? 1 : (t - loop * duration) / duration;
            if (complete) loop = loops - 1;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1 - p;
            Apply(Eases.Evaluate(ease, p, overshoot));
            if (complete)
            {
                Kill();
                onComplete?.Invoke();
            }
        }
    }

    public class Tweener : Tween
    {
        internal virtual void MakeFrom() { }
    }

    sealed class ValueTweener<T> : Tweener
    {
        readonly DOGetter<T> get;
        readonly DOSetter<T> set;
        readonly Func<T, T, float, T> lerp;
        T start, end;
        bool fromSet;

        internal ValueTweener(object target, DOGetter<T> get, DOSetter<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            this.target = target; this.get = get; this.set = set; this.end = end; this.duration = duration; this.lerp = lerp;
        }

        internal override void Startup() { if (!fromSet) start = get(); }
        internal override void Apply(float eased) => set(lerp(start, end, eased));

        /// <summary>Jumps to the given value at once and tweens back to where the target was.</summary>
        internal override void MakeFrom()
        {
            start = end;
            end = get();
            fromSet = true;
            set(start);
        }
    }

    /// <summary>A tween along waypoints at an even speed; CatmullRom bends the line through them.</summary>
    public sealed class PathTweener : Tweener
    {
        readonly Transform transform;
        readonly List<Vector3> waypoints;
        readonly PathType type;
        readonly bool fromCurrent;
        readonly List<Vector3> samples = new List<Vector3>();
        readonly List<float> lengths = new List<float>();
        readonly List<int> waypointSample = new List<int>();
        internal float lookAhead = -1;
        int waypoint = -1;

        internal PathTweener(Transform transform, IEnumerable<Vector3> waypoints, float duration, PathType type, bool fromCurrent)
        {
            target = transform; this.transform = transform; this.waypoints = waypoints.ToList();
            this.duration = duration; this.type = type; this.fromCurrent = fromCurrent;
        }

        internal override void Startup()
        {
            var points = fromCurrent ? new[] { transform.position }.Concat(waypoints).ToList() : waypoints;
            const int resolution = 10;
            for (int i = 0; i < points.Count; i++)
            {
                waypointSample.Add(samples.Count);
                if (i == points.Count - 1) { samples.Add(points[i]); break; }
                int steps = type == PathType.CatmullRom ? resolution : 1;
                for (int s = 0; s < steps; s++)
                {
                    float u = (float)s / steps;
                    samples.Add(type == PathType.Linear ? points[i] : CatmullRom(
                        points[Math.Max(i - 1, 0)], points[i], points[i + 1], points[Math.Min(i + 2, points.Count - 1)], u));
                }
            }
            lengths.Add(0);
            for (int i = 1; i < samples.Count; i++) lengths.Add(lengths[i - 1] + Vector3.Distance(samples[i - 1], samples[i]));
        }

        static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) =>
            0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (t * t) + (3 * p1 - p0 - 3 * p2 + p3) * (t * t * t));

        (Vector3 point, int sample) At(float fraction)
        {
            float total = lengths[lengths.Count - 1];
            if (total <= 0 || samples.Count == 1) return (samples[samples.Count - 1], samples.Count - 1);
            float d = Mathf.Clamp01(fraction) * total;
            int i = lengths.FindLastIndex(l => l <= d);
            if (i >= samples.Count - 1) return (samples[samples.Count - 1], samples.Count - 1);
            float seg = lengths[i + 1] - lengths[i];
            return (Vector3.Lerp(samples[i], samples[i + 1], seg > 0 ? (d - lengths[i]) / seg : 0), i);
        }

        internal override void Apply(float eased)
        {
            var (point, sample) = At(eased);
            transform.position = point;
            if (lookAhead >= 0)
            {
                // Look-ahead here only turns about z, pointing the local x axis along the path in
                // every path mode, whereas DOTween's Full3D mode turns the forward (z) axis toward
                // the look point.
                var ahead = At(Math.Min(eased + lookAhead, 1)).point - point;
                if (ahead.sqrMagnitude > 1e-8f)
                    transform.rotation = Quaternion.Euler(0, 0, (float)(Math.Atan2(ahead.y, ahead.x) * 180 / Math.PI));
            }
            int reached = waypointSample.FindLastIndex(s => s <= sample);
            if (eased >= 1) reached = waypointSample.Count - 1;
            if (reached > waypoint)
            {
                waypoint = reached;
                onWaypointChange?.Invoke(reached);
            }
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<Tween> parts = new List<Tween>();

        internal Sequence() { }

        /// <summary>
        /// Inserted tweens run on the global clock from when they were made, offset by atPosition;
        /// the sequence's own pause, delay, loops and ease do not drive them, unlike DOTween, where
        /// a sequence controls its nested tweens.
        /// </summary>
        public Sequence Insert(float atPosition, Tween t)
        {
            t.delay += atPosition;
            parts.Add(t);
            duration = Math.Max(duration, t.FullDuration);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        internal override void Kill()
        {
            base.Kill();
            foreach (var p in parts) p.killed = true;
        }
    }

    static class Eases
    {
        internal static float Evaluate(Ease ease, float t, float s)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                default: return -t * (t - 2);
            }
        }
    }

    static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static TweenManager() => Engine.systems.Add(Update);

        internal static void Add(Tween t) => tweens.Add(t);

        static void Update()
        {
            foreach (var t in tweens.ToList())
            {
                if (t.target is UnityEngine.Object o && o == null) t.Kill();
                else t.Advance(Time.deltaTime);
            }
            tweens.RemoveAll(t => t.killed);
        }

        internal static int Kill(object target, bool complete)
        {
            var hit = tweens.Where(t => !t.killed && Equals(t.target, target)).ToList();
            foreach (var t in hit)
            {
                if (complete) { t.Apply(1); t.Kill(); t.onComplete?.Invoke(); }
                else t.Kill();
            }
            return hit.Count;
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration) =>
            new ValueTweener<float>(null, () => startValue, setter, endValue, duration, Lerp);

        internal static float Lerp(float a, float b, float t) => a + (b - a) * t;
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween { t.ease = ease; t.overshoot = overshoot; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween { t.onWaypointChange = action; return t; }
        public static T From<T>(this T t) where T : Tweener { t.MakeFrom(); return t; }
        public static PathTweener SetLookAt(this PathTweener t, float lookAhead) { t.lookAhead = lookAhead; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener Float(Transform t, DOGetter<float> get, DOSetter<float> set, float to, float duration) =>
            new ValueTweener<float>(t, get, set, to, duration, DOTween.Lerp);

        static Tweener Vector(object target, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 to, float duration) =>
            new ValueTweener<Vector3>(target, get, set, to, duration, Vector3.Lerp);

        /// <summary>
        /// snapping is ignored here and in the other move shortcuts below; DOTween rounds the
        /// tweened values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            Float(t, () => t.localPosition.x, x => t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z), endValue, duration);

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            Float(t, () => t.localPosition.y, y => t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z), endValue, duration);

        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            Float(t, () => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z), endValue, duration);

        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            Float(t, () => t.position.y, y => t.position = new Vector3(t.position.x, y, t.position.z), endValue, duration);

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            Vector(t, () => t.position, v => t.position = v, endValue, duration);

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            Vector(t, () => t.localScale, v => t.localScale = v, endValue, duration);

        /// <summary>WorldAxisAdd turns the target by the given angles on top of where it stands.</summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // Every mode but WorldAxisAdd lerps Euler angles component by component, so Fast may
            // turn the long way round (350 to 10 degrees passes 180) and LocalAxisAdd adds
            // nothing, unlike DOTween.
            Quaternion start = t.rotation;
            return Float(t, () => { start = t.rotation; return 0f; },
                f => t.rotation = mode == RotateMode.WorldAxisAdd ? Quaternion.Euler(endValue * f) * start
                    : Quaternion.Euler(Vector3.Lerp(start.eulerAngles, endValue, f)), 1f, duration);
        }

        /// <summary>
        /// resolution, pathMode and gizmoColor are ignored; CatmullRom paths always take ten
        /// samples per segment, while DOTween subdivides by the resolution given.
        /// </summary>
        public static PathTweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null) =>
            new PathTweener(t, path, duration, pathType, true);

        public static int DOKill(this Component target, bool complete = false) => TweenManager.Kill(target, complete);

        public static Tweener DOScale(this tk2dBaseSprite s, Vector3 endValue, float duration) =>
            Vector(s, () => s.scale, v => s.scale = v, endValue, duration);

        public static Tweener DOFade(this tk2dBaseSprite s, float endValue, float duration) =>
            new ValueTweener<float>(s, () => s.color.a, a => s.color = new Color(s.color.r, s.color.g, s.color.b, a), endValue, duration, DOTween.Lerp);

        public static Tweener DOFade(this TMPro.TMP_Text text, float endValue, float duration) =>
            new ValueTweener<float>(text, () => text.color.a, a => text.color = new Color(text.color.r, text.color.g, text.color.b, a), endValue, duration, DOTween.Lerp);

        public static Tweener DOFaceFade(this TMPro.TMP_Text text, float endValue, float duration) =>
            new ValueTweener<float>(text, () => text.faceColor.a, a => text.faceColor = new Color(text.faceColor.r, text.faceColor.g, text.faceColor.b, a), endValue, duration, DOTween.Lerp);
    }

    /// <summary>DOTween Pro's path component: a path tween over its waypoints, made paused on Awake.</summary>
    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
        public float duration = 10;
        [NonSerialized] public Tween tween;

        void Awake()
        {
            // The path type is fixed to CatmullRom and the tween waits paused for DOPlay, whereas
            // DOTween Pro's component takes its path type from the inspector and, with autoPlay on
            // by default, plays at start.
            tween = new PathTweener(transform, wps, duration, PathType.CatmullRom, false) { paused = true };
        }

        public void DOPlay() => tween.paused = false;
        public void DOPause() => tween.paused = true;
        public void DOKill() => tween.Kill();
    }
}
