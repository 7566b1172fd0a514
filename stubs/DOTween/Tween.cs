// Stand-in for the tween library's Tween and Tweener (DG.Tweening): a small working timeline written from the project's callers.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Base of tweens and sequences. A tween plays by itself from the next frame on, waits its
    /// delay, then runs its loops; when it completes it fires OnComplete and is killed (OnKill).
    /// Inside a sequence it is driven by the sequence instead.
    /// </summary>
    public abstract class Tween
    {
        internal object target;
        internal object id;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onStart;
        internal TweenCallback onComplete;
        internal TweenCallback onKill;

        // Set when the tween is nested in a sequence.
        internal Sequence parent;
        internal bool isActive = true;
        // A nested tween that was completed on its own: its sequence no longer drives it.
        internal bool detached;
        internal bool started;
        internal bool isComplete;
        internal bool delayComplete;
        internal double elapsedDelay;
        // Time played since the start, loops included, delay excluded.
        internal double position;
        // Changes whenever the tween jumps or is killed, so a jump interrupted by a callback stops.
        internal int version;

        internal Tween()
        {
            TweenManager.Add(this);
        }

        /// <summary>
        /// Length of one loop, without the delay.
        /// </summary>
        internal abstract float LoopDuration { get; }

        internal double FullDuration
        {
            get { return loops < 0 ? double.PositiveInfinity : LoopDuration * (double)loops; }
        }

        /// <summary>
        /// Reads what the tween needs when it first starts (its start value).
        /// </summary>
        internal virtual void Startup()
        {
        }

        /// <summary>
        /// Shows the state at 'to' (already clamped to the full duration).
        /// </summary>
        internal abstract void GotoCore(double to, bool withCallbacks, int jump);

        /// <summary>
        /// Puts a started nested tween back at its start (used when its sequence restarts a loop).
        /// </summary>
        internal abstract void Rewind();

        /// <summary>
        /// One frame of a tween that is not nested.
        /// </summary>
        internal void Update(double dt)
        {
            if (!isActive || parent != null)
            {
                return;
            }
            if (!delayComplete)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay)
                {
                    return;
                }
                dt = elapsedDelay - delay;
                delayComplete = true;
            }
            Goto(position + dt, true);
            if (isActive && isComplete)
            {
                DoKill();
            }
        }

        internal void Goto(double to, bool withCallbacks)
        {
            var jump = ++version;
            if (!started)
            {
                started = true;
                Startup();
                TweenManager.Invoke(onStart);
                if (!isActive || jump != version)
                {
                    return;
                }
            }
            var full = FullDuration;
            if (to > full)
            {
                to = full;
            }
            if (to < 0)
            {
                to = 0;
            }
            if (to < full)
            {
                isComplete = false;
            }
            position = to;
            GotoCore(to, withCallbacks, jump);
            if (!isActive || jump != version)
            {
                return;
            }
            if (to >= full && !isComplete)
            {
                isComplete = true;
                TweenManager.Invoke(onComplete);
            }
        }

        internal bool IsCurrentJump(int jump)
        {
            return isActive && jump == version;
        }

        /// <summary>
        /// Jumps to the end (OnComplete fires). A free tween is then killed; a nested one stops
        /// being driven by its sequence. Infinite loops never complete.
        /// </summary>
        internal void DoComplete(bool withCallbacks)
        {
            if (!isActive)
            {
                return;
            }
            if (loops < 0)
            {
                return;
            }
            if (!isComplete)
            {
                delayComplete = true;
                Goto(FullDuration, withCallbacks);
            }
            if (parent == null)
            {
                DoKill();
            }
            else
            {
                detached = true;
            }
        }

        /// <summary>
        /// Stops the tween for good and fires OnKill (once). A sequence kills its nested tweens too.
        /// </summary>
        internal virtual void DoKill()
        {
            if (!isActive)
            {
                return;
            }
            isActive = false;
            version++;
            TweenManager.Invoke(onKill);
        }

        /// <summary>
        /// Visits this tween and every tween nested in it.
        /// </summary>
        internal virtual void Visit(Action<Tween> visitor)
        {
            visitor(this);
        }
    }

    /// <summary>
    /// A tween that drives one value from its start value (read when it starts) to an end value.
    /// </summary>
    public abstract class Tweener : Tween
    {
        internal Tweener()
        {
        }
    }

    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly DOGetter<T> _getter;
        private readonly DOSetter<T> _setter;
        private readonly Func<T, T, float, T> _lerp;
        private readonly float _duration;
        private T _startValue;
        private T _endValue;

        // Optional: computes the end value from the start value when the tween starts.
        internal Func<T, T> EndFromStart;

        internal ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            _getter = getter;
            _setter = setter;
            _endValue = endValue;
            _duration = Math.Max(0f, duration);
            _lerp = lerp;
        }

        internal override float LoopDuration
        {
            get { return _duration; }
        }

        internal override void Startup()
        {
            if (TargetIsGone())
            {
                return;
            }
            try
            {
                _startValue = _getter();
                if (EndFromStart != null)
                {
                    _endValue = EndFromStart(_startValue);
                }
            }
            catch (Exception e)
            {
                TweenManager.Report(e);
            }
        }

        internal override void GotoCore(double to, bool withCallbacks, int jump)
        {
            double progress;
            var loop = 0;
            if (_duration <= 0)
            {
                loop = loops < 0 ? 0 : loops - 1;
                progress = 1;
            }
            else if (to >= FullDuration)
            {
                loop = loops - 1;
                progress = 1;
            }
            else
            {
                loop = (int)Math.Floor(to / _duration);
                progress = (to - loop * (double)_duration) / _duration;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                progress = 1 - progress;
            }
            Apply(progress);
        }

        internal override void Rewind()
        {
            if (!started)
            {
                return;
            }
            position = 0;
            isComplete = false;
            Apply(0);
        }

        private void Apply(double progress)
        {
            if (TargetIsGone())
            {
                return;
            }
            var eased = TweenEasing.Evaluate(ease, progress);
            T value;
            if (eased >= 1 && progress >= 1)
            {
                value = _endValue;
            }
            else if (eased <= 0 && progress <= 0)
            {
                value = _startValue;
            }
            else
            {
                value = _lerp(_startValue, _endValue, (float)eased);
            }
            try
            {
                _setter(value);
            }
            catch (Exception e)
            {
                TweenManager.Report(e);
            }
        }

        private bool TargetIsGone()
        {
            var unityObject = target as UnityEngine.Object;
            return !ReferenceEquals(unityObject, null) && unityObject == null;
        }
    }
}
