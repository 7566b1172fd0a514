// Stand-in for the tween library's Transform, Component and AudioSource shortcuts (DG.Tweening): written from the project's callers.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Each shortcut records its target, reads the start value when the tween starts (after its
    /// delay) and writes the interpolated value every frame.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector3Tween(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return FloatTween(target, () => target.position.x, x => target.position = WithX(target.position, x), endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return FloatTween(target, () => target.position.y, y => target.position = WithY(target.position, y), endValue, duration);
        }

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return FloatTween(target, () => target.position.z, z => target.position = WithZ(target.position, z), endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector3Tween(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return FloatTween(target, () => target.localPosition.x, x => target.localPosition = WithX(target.localPosition, x), endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return FloatTween(target, () => target.localPosition.y, y => target.localPosition = WithY(target.localPosition, y), endValue, duration);
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return FloatTween(target, () => target.localPosition.z, z => target.localPosition = WithZ(target.localPosition, z), endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector3Tween(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// Rotates the euler angles to endValue. Fast takes the shortest way round on each axis;
        /// FastBeyond360 goes straight from the start angles to endValue, whole turns included.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return RotateTween(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return RotateTween(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, mode);
        }

        /// <summary>
        /// Adds byValue to the local position bit by bit, so it combines with other tweens on the
        /// same transform.
        /// </summary>
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            return BlendableTween(target, d => target.localPosition += d, byValue, duration);
        }

        public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            return BlendableTween(target, d => target.position += d, byValue, duration);
        }

        public static Tweener DOBlendableScaleBy(this Transform target, Vector3 byValue, float duration)
        {
            return BlendableTween(target, d => target.localScale += d, byValue, duration);
        }

        /// <summary>
        /// Swings the scale around its start value by punch, fading out; it ends at the start scale.
        /// </summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            var swings = Math.Max(1, vibrato);
            var tween = new ValueTweener<Vector3>(() => target.localScale, v => target.localScale = v, Vector3.zero, duration,
                (start, end, t) => start + punch * (float)(Math.Sin(t * swings * Math.PI) * (1 - t)));
            tween.EndFromStart = start => start;
            tween.ease = Ease.Linear;
            tween.target = target;
            return tween;
        }

        /// <summary>
        /// Kills every tween whose target is this component, nested ones included (completing
        /// them first if complete is true); returns how many.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            var found = TweenManager.FindAll(t => ReferenceEquals(t.target, target));
            foreach (var tween in found)
            {
                TweenManager.Kill(tween, complete);
            }
            return found.Count;
        }

        /// <summary>
        /// Completes every tween whose target is this component, nested ones included: values
        /// reach their end and OnComplete fires; returns how many.
        /// </summary>
        public static int DOComplete(this Component target, bool withCallbacks = false)
        {
            var found = TweenManager.FindAll(t => ReferenceEquals(t.target, target));
            foreach (var tween in found)
            {
                tween.DoComplete(withCallbacks);
            }
            return found.Count;
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return FloatTween(target, () => target.volume, v => target.volume = v, endValue, duration);
        }

        internal static Tweener FloatTween(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            var tween = new ValueTweener<float>(getter, setter, endValue, duration, TweenLerp.Float);
            tween.target = target;
            return tween;
        }

        internal static Tweener Vector3Tween(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            var tween = new ValueTweener<Vector3>(getter, setter, endValue, duration, TweenLerp.Vector3);
            tween.target = target;
            return tween;
        }

        private static Tweener RotateTween(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, RotateMode mode)
        {
            var tween = new ValueTweener<Vector3>(getter, setter, endValue, duration, TweenLerp.Vector3);
            if (mode == RotateMode.Fast)
            {
                tween.EndFromStart = start => new Vector3(
                    start.x + ShortestTurn(start.x, endValue.x),
                    start.y + ShortestTurn(start.y, endValue.y),
                    start.z + ShortestTurn(start.z, endValue.z));
            }
            tween.target = target;
            return tween;
        }

        private static float ShortestTurn(float from, float to)
        {
            var d = (to - from) % 360f;
            if (d > 180f)
            {
                d -= 360f;
            }
            else if (d <= -180f)
            {
                d += 360f;
            }
            return d;
        }

        private static Tweener BlendableTween(object target, Action<Vector3> addDelta, Vector3 byValue, float duration)
        {
            // The tweened value is the part of byValue applied so far; each frame adds the change.
            var applied = Vector3.zero;
            var tween = new ValueTweener<Vector3>(() => applied, v =>
            {
                var delta = v - applied;
                applied = v;
                addDelta(delta);
            }, byValue, duration, TweenLerp.Vector3);
            tween.target = target;
            return tween;
        }

        private static Vector3 WithX(Vector3 v, float x)
        {
            v.x = x;
            return v;
        }

        private static Vector3 WithY(Vector3 v, float y)
        {
            v.y = y;
            return v;
        }

        private static Vector3 WithZ(Vector3 v, float z)
        {
            v.z = z;
            return v;
        }
    }
}
