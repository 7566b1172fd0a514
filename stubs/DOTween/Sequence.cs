// Stand-in for the tween library's Sequence (DG.Tweening): a small working timeline written from the project's callers.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    /// <summary>
    /// A timeline of nested tweens, intervals and callbacks. Items are ordered by start time, then
    /// by the order they were added; playing forward visits them in that order, so callbacks at
    /// the same time fire in insertion order and a segment's OnComplete fires before a callback
    /// appended after it.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public double Start;
            public int Order;
            public Tween Tween;
            public TweenCallback Callback;
            public bool Fired;
        }

        private readonly List<Item> _items = new List<Item>();
        private float _duration;
        private float _lastTweenInsertTime;
        private bool _sorted;
        private int _loop;
        private bool _ranOnce;
        // Position inside the current loop, on the forward timeline.
        private double _timelinePosition;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal override float LoopDuration
        {
            get { return _duration; }
        }

        internal void InsertTween(float atPosition, Tween tween)
        {
            if (tween == null || ReferenceEquals(tween, this))
            {
                return;
            }
            // In this stub, a tween already nested in another sequence is taken out of that one
            // and moved here. DOTween instead refuses to nest a tween that is already nested and
            // leaves it where it was.
            if (tween.parent != null)
            {
                tween.parent._items.RemoveAll(i => ReferenceEquals(i.Tween, tween));
            }
            tween.parent = this;
            if (tween.loops < 0)
            {
                tween.loops = 1;
            }
            // A nested tween's delay becomes part of its place in the timeline.
            var start = atPosition + tween.delay;
            tween.delay = 0;
            tween.delayComplete = true;
            _lastTweenInsertTime = start;
            _items.Add(new Item { Start = start, Order = _items.Count, Tween = tween });
            _sorted = false;
            var end = (float)(start + tween.FullDuration);
            if (end > _duration)
            {
                _duration = end;
            }
        }

        internal void AppendTween(Tween tween)
        {
            InsertTween(_duration, tween);
        }

        internal void JoinTween(Tween tween)
        {
            InsertTween(_lastTweenInsertTime, tween);
        }

        internal void AppendGap(float interval)
        {
            _duration += Math.Max(0f, interval);
        }

        internal void AppendCallbackItem(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            _items.Add(new Item { Start = _duration, Order = _items.Count, Callback = callback });
            _sorted = false;
        }

        internal override void GotoCore(double to, bool withCallbacks, int jump)
        {
            if (!_sorted)
            {
                _items.Sort((a, b) => a.Start != b.Start ? a.Start.CompareTo(b.Start) : a.Order.CompareTo(b.Order));
                _sorted = true;
            }
            int targetLoop;
            double targetLocal;
            if (_duration <= 0)
            {
                // An empty-length sequence plays one loop a frame.
                targetLoop = loops < 0 ? (_ranOnce ? _loop + 1 : 0) : loops - 1;
                targetLocal = 0;
            }
            else if (to >= FullDuration)
            {
                targetLoop = loops - 1;
                targetLocal = _duration;
            }
            else
            {
                targetLoop = (int)Math.Floor(to / _duration);
                targetLocal = to - targetLoop * (double)_duration;
            }
            while (_loop < targetLoop)
            {
                RunTo(TimelinePosition(_loop, _duration), withCallbacks, jump);
                if (!IsCurrentJump(jump))
                {
                    return;
                }
                _loop++;
                if (loopType == LoopType.Restart)
                {
                    RewindItems();
                }
            }
            _ranOnce = true;
            RunTo(TimelinePosition(_loop, targetLocal), withCallbacks, jump);
        }

        private double TimelinePosition(int loop, double local)
        {
            return loopType == LoopType.Yoyo && loop % 2 == 1 ? _duration - local : local;
        }

        private void RunTo(double to, bool withCallbacks, int jump)
        {
            var items = _items.ToArray();
            var forward = to >= _timelinePosition;
            _timelinePosition = to;
            if (forward)
            {
                for (var i = 0; i < items.Length; i++)
                {
                    RunItemForward(items[i], to, withCallbacks);
                    if (!IsCurrentJump(jump))
                    {
                        return;
                    }
                }
            }
            else
            {
                for (var i = items.Length - 1; i >= 0; i--)
                {
                    RunItemBackward(items[i], to, withCallbacks);
                    if (!IsCurrentJump(jump))
                    {
                        return;
                    }
                }
            }
        }

        private static void RunItemForward(Item item, double to, bool withCallbacks)
        {
            if (to < item.Start)
            {
                return;
            }
            if (item.Callback != null)
            {
                if (!item.Fired)
                {
                    item.Fired = true;
                    if (withCallbacks)
                    {
                        TweenManager.Invoke(item.Callback);
                    }
                }
                return;
            }
            var tween = item.Tween;
            if (!tween.isActive || tween.detached)
            {
                return;
            }
            var full = tween.FullDuration;
            var local = Math.Min(to - item.Start, full);
            if (tween.started && tween.position == local && (tween.isComplete || local < full))
            {
                return;
            }
            tween.Goto(local, withCallbacks);
        }

        private static void RunItemBackward(Item item, double to, bool withCallbacks)
        {
            if (item.Callback != null)
            {
                if (item.Fired && to < item.Start)
                {
                    item.Fired = false;
                    if (withCallbacks)
                    {
                        TweenManager.Invoke(item.Callback);
                    }
                }
                return;
            }
            var tween = item.Tween;
            if (!tween.isActive || tween.detached || !tween.started)
            {
                return;
            }
            var local = Math.Max(0, Math.Min(to - item.Start, tween.FullDuration));
            if (tween.position == local)
            {
                return;
            }
            tween.Goto(local, withCallbacks);
        }

        private void RewindItems()
        {
            for (var i = _items.Count - 1; i >= 0; i--)
            {
                var item = _items[i];
                if (item.Callback != null)
                {
                    item.Fired = false;
                }
                else if (item.Tween.isActive && !item.Tween.detached)
                {
                    item.Tween.Rewind();
                }
            }
            _timelinePosition = 0;
        }

        internal override void Rewind()
        {
            if (!started)
            {
                return;
            }
            RewindItems();
            _loop = 0;
            position = 0;
            isComplete = false;
        }

        internal override void DoKill()
        {
            if (!isActive)
            {
                return;
            }
            base.DoKill();
            foreach (var item in _items.ToArray())
            {
                if (item.Tween != null)
                {
                    item.Tween.DoKill();
                }
            }
        }

        internal override void Visit(Action<Tween> visitor)
        {
            visitor(this);
            foreach (var item in _items.ToArray())
            {
                if (item.Tween != null && item.Tween.isActive)
                {
                    item.Tween.Visit(visitor);
                }
            }
        }
    }
}
