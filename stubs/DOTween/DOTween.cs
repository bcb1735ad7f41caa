// Stand-in for DOTween (the tween asset is not on this machine): linear transform moves stepped by the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum LoopType { Restart, Yoyo, Incremental }

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal Func<Vector3> get;
        internal Action<Vector3> set;
        internal Vector3 from, to;
        internal int axis = -1, loops = 1;
        internal float duration, elapsed;
        internal LoopType loopType;
        internal bool unscaled, started, killed;
        internal TweenCallback onComplete;

        // Moves to the position for the elapsed time; false once the last loop has ended.
        internal bool Advance(float dt)
        {
            if (!started) { started = true; from = get(); }
            elapsed += dt;
            bool done = loops >= 0 && elapsed >= duration * loops;
            int loop;
            float p;
            if (done || duration <= 0f) { done = true; loop = Math.Max(loops, 1) - 1; p = 1f; }
            else { loop = (int)(elapsed / duration); p = elapsed / duration - loop; }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1f - p;
            Vector3 shift = loopType == LoopType.Incremental ? (to - from) * loop : Vector3.zero;
            Vector3 v = Vector3.LerpUnclamped(from, to, p) + shift;
            if (axis >= 0) { Vector3 cur = get(); cur[axis] = v[axis]; v = cur; }
            set(v);
            return !done;
        }

        internal void Finish()
        {
            killed = true;
            if (onComplete != null)
                try { onComplete(); } catch (Exception e) { Debug.LogException(e); }
        }
    }

    public sealed class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        // Called by the engine stand-in once a frame, after coroutines.
        public static void Step(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed) continue;
                if (t.target == null) t.killed = true;
                else if (!t.Advance(t.unscaled ? unscaledDeltaTime : deltaTime)) t.Finish();
            }
            tweens.RemoveAll(t => t.killed);
        }

        public static void Clear() => tweens.Clear();

        public static int Kill(object target, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
                if (!t.killed && ReferenceEquals(t.target, target)) { n++; t.Kill(complete); }
            return n;
        }

        internal static Tweener To(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 to, int axis, float duration)
        {
            Tweener t = new Tweener { target = target, get = get, set = set, to = to, axis = axis, duration = duration };
            tweens.Add(t);
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.To(target, () => target.position, v => target.position = v, endValue, -1, duration);
        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            DOTween.To(target, () => target.position, v => target.position = v, Vector3.one * endValue, 0, duration);
        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            DOTween.To(target, () => target.position, v => target.position = v, Vector3.one * endValue, 1, duration);
        public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false) =>
            DOTween.To(target, () => target.position, v => target.position = v, Vector3.one * endValue, 2, duration);
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.To(target, () => target.localPosition, v => target.localPosition = v, endValue, -1, duration);
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            DOTween.To(target, () => target.localPosition, v => target.localPosition = v, Vector3.one * endValue, 0, duration);
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            DOTween.To(target, () => target.localPosition, v => target.localPosition = v, Vector3.one * endValue, 1, duration);
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t.killed) return;
            if (complete && t.loops >= 0 && t.target != null) { t.Advance(float.MaxValue); t.Finish(); }
            t.killed = true;
        }
    }
}
