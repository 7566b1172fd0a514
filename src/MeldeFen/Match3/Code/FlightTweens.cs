using System;
using MeldeFen.Match3.Code.Component.View;
using DG.Tweening;
using UnityEngine;

namespace MeldeFen.Match3.Code
{
    /// <summary>
    /// Tweens that fly a transform from where it is when the tween starts to a target: a wobbling
    /// bug, a rocket curving upwards and a plain arc to one side. Each ends exactly on the target.
    /// </summary>
    public static class FlightTweens
    {
        private const float BugFlightDuration = 1f;
        private const float BugWobbles = 2f;
        // Sideways swing as a share of the flight's length; it dies down towards the target.
        private const float BugWobbleSize = 0.1f;
        private const float RocketPathDuration = 0.8f;
        // How far the control point sits off the straight line, as a share of its length.
        private const float RocketPathBend = 0.3f;
        private const float SimplePathBend = 0.5f;

        public static Tweener DOBugFlight(Transform tr, Vector3 target)
        {
            return DOFlight(tr, target, BugFlightDuration, (start, t) =>
            {
                var wobble = Mathf.Sin(t * BugWobbles * 2f * Mathf.PI) * (1f - t) * BugWobbleSize;
                return Vector3.LerpUnclamped(start, target, t) + LeftOf(start, target) * wobble;
            }).SetEase(Ease.Linear);
        }

        public static Tweener DORocketPath(Transform tr, Vector3 target)
        {
            return DOFlight(tr, target, RocketPathDuration, (start, t) =>
            {
                var side = LeftOf(start, target);
                if (side.y < 0f)
                    side = -side;
                return Bezier(start, target, side * RocketPathBend, t);
            }).SetEase(Ease.InQuad);
        }

        /// <summary>
        /// Moves along a quadratic Bézier curve whose control point lies off the middle of the
        /// straight line: to its left when clockwise (the path turns right), to its right otherwise.
        /// </summary>
        public static SimpleBezierPath DOSimpleBezierPath(this Transform tr, Vector3 target, bool clockwise, float duration)
        {
            var bend = clockwise ? SimplePathBend : -SimplePathBend;
            var tween = DOFlight(tr, target, duration,
                (start, t) => Bezier(start, target, LeftOf(start, target) * bend, t)).SetEase(Ease.Linear);
            return new SimpleBezierPath(tween);
        }

        private static Tweener DOFlight(Transform tr, Vector3 target, float duration, Func<Vector3, float, Vector3> pointAt)
        {
            var start = Vector3.zero;
            // The getter runs once, when the tween starts, so the flight begins where the transform
            // is then (after any delay) rather than where it was when the tween was made.
            return DOTween.To(() =>
            {
                start = tr.position;
                return 0f;
            }, t => tr.position = t >= 1f ? target : pointAt(start, t), 1f, duration);
        }

        private static Vector3 Bezier(Vector3 start, Vector3 target, Vector3 offset, float t)
        {
            var control = (start + target) / 2f + offset;
            var u = 1f - t;
            return start * (u * u) + control * (2f * u * t) + target * (t * t);
        }

        /// <summary>
        /// Perpendicular to the flight in the XY plane, to the left of it and as long as it.
        /// </summary>
        private static Vector3 LeftOf(Vector3 start, Vector3 target)
        {
            var direction = target - start;
            return new Vector3(-direction.y, direction.x, 0f);
        }
    }
}
