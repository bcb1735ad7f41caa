// Stand-in for DOTween (the tween asset is not on this machine): linear transform moves stepped by the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum LoopType { Restart, Yoyo }

    public sealed class Tweener
    {
        internal UnityEngine.Object target;
        internal Func<Vector3> get;
        internal Action<Vector3> set;
        internal Vector3 from, to;
        internal int axis = -1, loops = 1;
        internal float duration, elapsed;
        internal LoopType loopType;
        internal bool unscaled, started;
        internal TweenCallback onComplete;

        // Moves to the position for the elapsed time; false once the last loop has ended.
        internal bool Advance(float dt)
        {
            if (!started) { started = true; from = get(); }
            elapsed += dt;
            bool done = elapsed >= duration * loops;
            int loop;
            float p;
            if (done || duration <= 0f) { done = true; loop = loops - 1; p = 1f; }
            else { loop = (int)(elapsed / duration); p = elapsed / duration - loop; }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1f - p;
            Vector3 v = Vector3.LerpUnclamped(from, to, p);
            if (axis >= 0) { Vector3 cur = get(); cur[axis] = v[axis]; v = cur; }
            set(v);
            return !done;
        }
    }

    public static class DOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();

        // Called by the engine stand-in once a frame, after coroutines; a tween whose target is destroyed stops without completing.
        public static void Step(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tweener t in tweens.ToArray())
            {
                bool alive = t.target != null;
                if (alive && t.Advance(t.unscaled ? unscaledDeltaTime : deltaTime)) continue;
                tweens.Remove(t);
                if (alive && t.onComplete != null)
                    try { t.onComplete(); } catch (Exception e) { Debug.LogException(e); }
            }
        }

        public static void Clear() => tweens.Clear();

        // Stops the target's tweens where they stand, without completing them.
        internal static int Kill(UnityEngine.Object target) => tweens.RemoveAll(t => t.target == target);

        internal static Tweener To(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 to, int axis, float duration)
        {
            Tweener t = new Tweener { target = target, get = get, set = set, to = to, axis = axis, duration = duration };
            tweens.Add(t);
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored here; in DOTween, true rounds the moved values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.To(target, () => target.position, v => target.position = v, endValue, -1, duration);
        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            DOTween.To(target, () => target.position, v => target.position = v, Vector3.one * endValue, 1, duration);
        public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false) =>
            DOTween.To(target, () => target.position, v => target.position = v, Vector3.one * endValue, 2, duration);
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            DOTween.To(target, () => target.localPosition, v => target.localPosition = v, Vector3.one * endValue, 0, duration);
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            DOTween.To(target, () => target.localPosition, v => target.localPosition = v, Vector3.one * endValue, 1, duration);
        /// <summary>
        /// DOTween's DOKill also takes an optional complete flag; this one has none and never
        /// completes the tweens it removes.
        /// </summary>
        public static int DOKill(this Component target) => DOTween.Kill(target);
    }

    public static class TweenSettingsExtensions
    {
        public static Tweener OnComplete(this Tweener t, TweenCallback action) { t.onComplete = action; return t; }
        /// <summary>
        /// In DOTween a loops value of -1 loops without end. Here it makes duration * loops
        /// negative, so the tween ends on its first step at the end value, with loop -2 and p 1 for
        /// either loop type.
        /// </summary>
        public static Tweener SetLoops(this Tweener t, int loops, LoopType loopType) { t.loops = loops; t.loopType = loopType; return t; }
        public static Tweener SetUpdate(this Tweener t, bool isIndependentUpdate) { t.unscaled = isIndependentUpdate; return t; }
    }
}
