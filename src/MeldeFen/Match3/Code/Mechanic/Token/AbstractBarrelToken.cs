/*
 * A fixed, non-interactive token that counts down its remaining hits and reports itself as a Bugs
 * puzzle target. When a neighbour pops and this token is free, it adds itself to the pop set; each
 * of its own pops lowers Count by one and adds one to the Core.Collectables entry under the
 * subclass's Key. MaxCount comes from the level's JSON ints under "bugsCount" or, if never set,
 * lazily from InitCount, and GetArgs writes it back out. The shift handlers raise or lower it.
 * Every change to Count or MaxCount refreshes the "Count/MaxCount" text.
 */
using System.Collections.Generic;
using Assets;
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;
using DG.Tweening;
using Gamelogic.Extensions.Algorithms;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Token
{
    public abstract class AbstractBarrelToken : AbstractToken, ICollectableMechanic, ICanUpdateTarget
    {
        public tk2dTextMesh CountText;
        public int InitCount;

        private int _maxCount;

        private int _count;

        public abstract string Key 
        {get;}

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
            // Removable only once Count has dropped to 1 or less and the token is free; at Count 2
            // it stays on the board.
            get { return Count <= 1 && IsFree; }
        }

        private int Count
        {
            get { return _count; }
            set
            {
                _count = value;
                UpdateTextView();
            }
        }

        public int MaxCount
        {
            get 
            {
                // Zero means unset, so the first read falls back to InitCount; a MaxCount of 0
                // loaded from args falls back the same way.
                if (_maxCount == 0) 
                {
                    _maxCount = InitCount;
                }
                return _maxCount;
            }
            private set 
            {
                _maxCount = value; 
                UpdateTextView();
            }
        }

        public override void Clear()
        {
            base.Clear();
            // Refills the remaining count to MaxCount after the base reset.
            Count = MaxCount;
        }

        protected override void OnNeighbourPop(AbstractToken token, HashSet<AbstractToken> set)
        {
            if (!IsFree)
            {
                return;
            }
            set.Add(this);
        }

        protected override void OnPop()
        {
            // Once the count is used up, further pops change nothing and add no collectables.
            if (Count <= 0)
            {
                return;
            }
            Count--;
            
            print ("ADD COINS");
            int n;

            // TryGetValue leaves n at 0 for a missing key, so the first pop stores 1 and the next
            // stores 2.
            Core.Collectables.TryGetValue (Key, out n);
            Core.Collectables [Key] = n + 1;
        }

        public override void OnShiftPlus()
        {
            // The clamp keeps MaxCount at 1 or more, and Count is then pulled into 1..MaxCount;
            // for example, MaxCount 3 and Count 3 become MaxCount 4 and Count 3.
            MaxCount = Mathf.Clamp(MaxCount + 1, 1, int.MaxValue);
            Count = Mathf.Clamp(Count, 1, MaxCount);
            UpdateTarget();
        }

        public override void OnShiftMinus()
        {
            // Lowering never goes below 1; for example, MaxCount 3 and Count 3 become MaxCount 2,
            // and Count is clamped down to 2.
            MaxCount = Mathf.Clamp(MaxCount - 1, 1, int.MaxValue);
            Count = Mathf.Clamp(Count, 1, MaxCount);
            UpdateTarget();
        }

        private void UpdateTextView()
        {
            // Both setters call this, so CountText must be assigned before Count or MaxCount is
            // first set.
            CountText.text = Count + "/" + MaxCount;
        }

        public void UpdateTarget()
        {
            M3EditorUtils.UpdateTarget(PuzzleTargetType, true, true);
        }

        public bool CanChangeCollectableNumber { get { return false; } }

        protected override void LoadArgsImpl(JsonArgs args)
        {
            // Null args or an empty ints map leave the counts untouched, so MaxCount keeps its
            // InitCount fallback.
            if(args == null || args.ints.IsEmpty())
            {
                return;
            }
            MaxCount = args.ints["bugsCount"];
            Count = MaxCount;
        }

        public override JsonArgs GetArgs()
        {
            var args = base.GetArgs();
            // Saves MaxCount rather than the remaining Count, so a saved level reloads at full
            // count.
            args.ints.Add("bugsCount", MaxCount);
            return args;
        }

        private void BugFlight()
        {
            // Spawns a pooled bug at this token's x and y with z set to -15 and flies it to
            // (0,0,-15); killing the flight tween despawns the bug, and the joined scale sequence
            // runs alongside the flight.
            Vector3 point = new Vector3(0, 0, -15);
            var bugSequence = DOTween.Sequence();
            var bug = Core.Pool.Spawn(BugsMechanicNode.Instance.Bug);
            var position = transform.position;
            position.z = point.z;
            bug.position = position;
                
            Tweener anim = FlightTweens.DOBugFlight(bug, point).OnKill(() => Core.Pool.Despawn(bug));
            bugSequence.Append(anim);

            Sequence scaleSeq = GetScaleSeq(bug.GetComponent<tk2dSprite>(), anim);
            bugSequence.Join(scaleSeq);
        }

        public static Sequence GetScaleSeq(tk2dBaseSprite sprite, Tween balloonTweener)
        {
            var initScale = sprite.scale;
            var seq = DOTween.Sequence();
            // Each half of the given tween's duration drives one step, first up to 1.5 on x and y,
            // then back to one; a 2 s flight gives 1 s up and 1 s down, and killing the sequence
            // restores the sprite's starting scale.
            seq.Append(sprite.DOScale(new Vector3(1.5f, 1.5f, 1f), balloonTweener.Duration() / 2).SetEase(Ease.InFlash));
            seq.Append(sprite.DOScale(Vector3.one, balloonTweener.Duration() / 2).SetEase(Ease.OutFlash));
            seq.OnKill(() => sprite.scale = initScale);
            return seq;
        }
    }
}
