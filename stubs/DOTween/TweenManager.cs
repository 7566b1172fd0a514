// Stand-in for the tween library's update loop (DG.Tweening): driven by the engine stand-in's frame event.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Holds the tweens that are not nested in a sequence and advances them once a frame, on
    /// Engine.Ticked. A tween made before the frame's Ticked (in an Update, or by the host between
    /// frames) first advances at that Ticked; one made by a tween callback during Ticked first
    /// advances on the next frame. Engine.Resetting drops every tween without firing callbacks.
    /// </summary>
    internal static class TweenManager
    {
        private static readonly List<Tween> Tweens = new List<Tween>();
        private static bool _hooked;

        internal static void Add(Tween tween)
        {
            Hook();
            Tweens.Add(tween);
        }

        private static void Hook()
        {
            if (_hooked)
            {
                return;
            }
            _hooked = true;
            Engine.Ticked += Update;
            Engine.Resetting += Reset;
        }

        private static void Update(float deltaTime)
        {
            if (Tweens.Count == 0)
            {
                return;
            }
            foreach (var tween in Tweens.ToArray())
            {
                if (!tween.isActive || tween.parent != null)
                {
                    continue;
                }
                tween.Update(deltaTime);
            }
            Prune();
        }

        private static void Prune()
        {
            Tweens.RemoveAll(t => !t.isActive || t.parent != null);
        }

        private static void Reset()
        {
            foreach (var tween in Tweens)
            {
                tween.Visit(t => t.isActive = false);
            }
            Tweens.Clear();
            Engine.Ticked -= Update;
            Engine.Resetting -= Reset;
            _hooked = false;
        }

        /// <summary>
        /// The live tweens that are not nested in a sequence.
        /// </summary>
        internal static List<Tween> Roots()
        {
            Prune();
            return new List<Tween>(Tweens);
        }

        /// <summary>
        /// Every live tween, nested ones included, for which the predicate holds.
        /// </summary>
        internal static List<Tween> FindAll(Func<Tween, bool> predicate)
        {
            var found = new List<Tween>();
            foreach (var root in Roots())
            {
                root.Visit(t =>
                {
                    if (t.isActive && predicate(t))
                    {
                        found.Add(t);
                    }
                });
            }
            return found;
        }

        /// <summary>
        /// Kills (or completes then kills) a tween; a nested one stops changing its target while
        /// its sequence runs on.
        /// </summary>
        internal static void Kill(Tween tween, bool complete)
        {
            if (complete)
            {
                tween.DoComplete(true);
            }
            tween.DoKill();
        }

        internal static void Invoke(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        /// <summary>
        /// An exception from game code run by a tween (a callback, a getter or a setter) is
        /// reported like one from a message method, and the timeline goes on.
        /// </summary>
        internal static void Report(Exception e)
        {
            Engine.ReportException(e);
        }
    }
}
