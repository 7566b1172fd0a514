/*
 * Runs a fixed, non-interactive jar that holds a bug count, shown as "count/max" text and as
 * slider progress. When a neighbour pops and the jar is free, the jar adds itself to the pop set.
 * Each pop bounces the cork, lowers the count, raises the Bugs puzzle target and sends a pooled
 * bug flying to that target while it scales up and back. The maximum is read from and written to
 * the "bugsCount" level argument, and Clear refills the jar to it. Editor shifts and ChangeValue
 * move the maximum by one and refresh the editor target.
 */
using System.Linq;
using System.Collections.Generic;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Mechanic.Token.Collectable;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using MeldeFen.TK2DEasyBinding;
using DG.Tweening;
using DG.Tweening.Plugins.Core.PathCore;
using Gamelogic.Extensions.Algorithms;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Token
{
    public class BugsJarToken : AbstractToken, ICollectableMechanic, ICanUpdateTarget, ICanChangeContent
    {
        public tk2dTextMesh CountText;
        public SliderTk2D Slider;
        public tk2dSprite Cork;
        private int _maxCount = 10;
        private int _count;

        private Vector3 _corkInitPos;

        public PuzzleTargetType PuzzleTargetType
        {
            get { return PuzzleTargetType.Bugs; }
        }

        public override bool IsFixed
        {
            get { return true; }
        }

        public override bool IsInteractive
        {
            get { return false; }
        }

        public override bool CanBeRemovedByThisPop
        {
            // True only on the pop that takes the last bug, and only while free. For example, a
            // count of 1 gives true, and OnPop then drops the count to 0.
            get { return Count <= 1 && IsFree; }
        }

        private int Count
        {
            get { return _count; }
            // Every assignment redraws the text and slider, so the view cannot fall out of step
            // with the count.
            set
            {
                _count = value;
                UpdateTextView();
            }
        }

        public int MaxCount
        {
            get { return _maxCount; }
            private set
            {
                _maxCount = value;
                UpdateTextView();
            }
        }

        private void Awake()
        {
            // The cork's rest position is cached here because CorkPop's kill callback snaps the
            // cork back to it.
            _corkInitPos = Cork.transform.localPosition;
        }

        public override void Clear()
        {
            base.Clear();
            Count = MaxCount;
        }

        protected override void OnNeighbourPop(AbstractToken token, HashSet<AbstractToken> set)
        {
            if (IsFree)
            {
                set.Add(this);
            }
        }

        protected override void OnPop()
        {
            // An empty jar ignores pops: no cork bounce, no target increment and no bug flight.
            if (Count <= 0)
                return;
            CorkPop();
            Count--;
            Core.PuzzleValues.IncTarget(PuzzleTargetType, TokenColor.All);
            BugFlight();
        }

        void CorkPop()
        {
            if (Cork == null)
                return;
            // Killing the running bounce fires its OnKill, which resets the cork and nulls the
            // field before the new sequence replaces it.
            if (_corkSeq != null)
            {
                _corkSeq.Kill(false);
            }
            _corkSeq = DOTween.Sequence();
            _corkSeq.OnKill(() =>
            {
                Cork.transform.localPosition = _corkInitPos;
                _corkSeq = null;
            });
            // The cork rises 35 units (and 5 toward the camera) with an elastic ease, then
            // returns, for 0.9 s in total.
            var dur = 0.45f;
            _corkSeq.Append(Cork.transform.DOLocalMove(_corkInitPos + new Vector3(0, 35, -5), dur)
                .SetEase(Ease.OutElastic));
            _corkSeq.Append(Cork.transform.DOLocalMove(_corkInitPos, dur)
                .SetEase(Ease.InElastic));
        }
        /// <summary>
        /// Holds the running cork bounce, or null once it has been killed.
        /// </summary>
        Sequence _corkSeq;
        public override void OnShiftPlus()
        {
            // The maximum never drops below 1, and the count is pulled into [1, max]. For example,
            // max 10 with count 0 becomes max 11 with count 1.
            MaxCount = Mathf.Clamp(MaxCount + 1, 1, int.MaxValue);
            Count = Mathf.Clamp(Count, 1, MaxCount);
            UpdateTarget();
        }

        public override void OnShiftMinus()
        {
            // At max 1 the maximum stays 1. Max 5 with count 5 becomes max 4 with count 4.
            MaxCount = Mathf.Clamp(MaxCount - 1, 1, int.MaxValue);
            Count = Mathf.Clamp(Count, 1, MaxCount);
            UpdateTarget();
        }

        private void UpdateTextView()
        {
            CountText.text = Count + "/" + MaxCount;
            // The cast avoids integer division, so 3 of 10 gives 0.3 rather than 0.
            Slider.Progress = (float) Count/MaxCount;
        }

        public void UpdateTarget()
        {
            M3EditorUtils.UpdateTarget(PuzzleTargetType, true);
        }

        public bool CanChangeCollectableNumber
        {
            get { return false; }
        }

        protected override void LoadArgsImpl(Assets.Scripts.Json.JsonArgs args)
        {
            // Null or empty args leave the current maximum and count unchanged.
            if (args == null || args.ints.IsEmpty()) return;
            MaxCount = args.ints["bugsCount"];
            // Loading a level starts the jar full.
            Count = MaxCount;
        }

        public override Assets.Scripts.Json.JsonArgs GetArgs()
        {
            Assets.Scripts.Json.JsonArgs mArgs = base.GetArgs();
            mArgs.ints.Add("bugsCount", MaxCount);
            return mArgs;
        }

        void BugFlight()
        {
            var seq = DOTween.Sequence();
            Vector3 target = Core.GetFlightTarget(PuzzleTargetType);
            // The bug comes from the shared pool and goes back to it when its flight tween is
            // killed.
            var bug = Core.Pool.Spawn(BugsMechanicNode.Instance.Bug);
            var pos = transform.position; // get position for the bug flight to (flight)
            pos.z = target.z; // make sure the bug is a foreground in Z dim
            bug.position = pos;

            Core.SoundController.Play(
                BugsMechanicNode.Instance.LidRemovalSound);

            var flightTweener = FlightTweens.DOBugFlight(bug, target)
                .OnKill(() => Core.Pool.Despawn(bug));
            seq.Append(flightTweener);
            var scaleSeq = GetScaleSeq(bug.GetComponent<tk2dSprite>(), flightTweener);
            // Join runs the scale sequence alongside the flight instead of after it.
            seq.Join(scaleSeq);
        }

        public static Sequence GetScaleSeq(tk2dBaseSprite sprite, Tween balloonTweener)
        {
            var initScale = sprite.scale;
            Sequence seq = DOTween.Sequence();
            // Each half takes half the flight's duration, so with a 1 s flight the sprite grows to
            // 1.5 in 0.5 s and shrinks back in 0.5 s.
            seq.Append(sprite.DOScale(new Vector3(1.5f, 1.5f, 1f), balloonTweener.Duration()/2).SetEase(Ease.InFlash));
            seq.Append(sprite.DOScale(Vector3.one, balloonTweener.Duration()/2).SetEase(Ease.OutFlash));
            // The scale is restored to its value at the start, which matters because pooled
            // sprites are reused.
            seq.OnKill(() =>
            {
                sprite.scale = initScale;
            });
            return seq;
        }
        public void ChangeValue(int value)
        {
            // Only the sign of value counts: 5 acts like +1, and 0 does nothing.
            if (value > 0)
                OnShiftPlus();
            else if (value < 0)
                OnShiftMinus();
        }
    }
}
