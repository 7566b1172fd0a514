using System;
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using DG.Tweening;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Token
{
    /// <summary>
    /// A tray of bugs covering 2x2 cells, from Point to Point+(1,1). The other three cells hold
    /// TrayTokenPart tokens that pass hits to it. Each pop sends one bug to the Bugs goal, and the
    /// pop that takes the last bug removes the tray.
    /// </summary>
    public class TrayToken : AbstractToken, ICollectableMechanic
    {
        public TrayTokenPart tokenPart;


        private readonly HashSet<TrayTokenPart> _area = new HashSet<TrayTokenPart>();

        private int _maxCount = 4;

        private int _count = 4;

        private M3Core.PopContext _lastTrayTokenPopContext;

        private bool _isRemoving;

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
            // Only the pop that takes the last bug removes the tray. A context that already took a
            // bug, for example through a part, cannot also remove it, and once a removal is under
            // way the hits that follow through the parts cannot start a second one.
            get { return _count <= 1 && popContext != _lastTrayTokenPopContext && !_isRemoving && IsFree; }
        }

        /// <summary>
        /// The bugs left on the tray.
        /// </summary>
        public int Count
        {
            get { return _count; }
        }

        /// <summary>
        /// The bugs the tray starts with, saved as "bugsCount".
        /// </summary>
        public int MaxCount
        {
            get { return _maxCount; }
        }

        private void OnEnable()
        {
            OnRemovedFromModelEvent += OnRemoved;
            OnAddedToModelEvent += OnAdded;
            OnRemovedByPopEvent += RemovedByPop;
        }

        private void OnDisable()
        {
            OnRemovedFromModelEvent -= OnRemoved;
            OnAddedToModelEvent -= OnAdded;
            OnRemovedByPopEvent -= RemovedByPop;
        }

        private void OnAdded()
        {
            UpdateArea();
        }

        private void OnRemoved()
        {
            UpdateArea(true);
        }

        private void RemovedByPop()
        {
            // The parts are never removed by a pop themselves, so the cells under them are hit
            // here, when the tray goes.
            foreach (var point in AreaPoints())
            {
                Core.Cells[point].OnPop(_lastTrayTokenPopContext);
            }
        }

        public override void Clear()
        {
            base.Clear();
            _count = _maxCount;
            _lastTrayTokenPopContext = null;
            _isRemoving = false;
        }

        protected override void PlayPopTween(bool isCreatesBomb, Transform tr, float baseDuration, PuzzleTargetInst collectableTarget)
        {
            // Pop calls this right after it finds that the pop removes the tray.
            _isRemoving = true;
            base.PlayPopTween(isCreatesBomb, tr, baseDuration, collectableTarget);
        }

        /// <summary>
        /// The shown cells of the tray's 2x2 block other than its own; they hold its parts.
        /// </summary>
        private IEnumerable<RectPoint> AreaPoints()
        {
            return new[] {Point + RectPoint.East, Point + RectPoint.North, Point + RectPoint.North + RectPoint.East}
                .Where(p => Core.Cells.ContainsKey(p) && Core.Cells[p].IsVisible);
        }

        private void UpdateArea(bool onlyClear = false)
        {
            _area.Clear();
            foreach (var point in AreaPoints().ToList())
            {
                Core.RemoveByPoint(point);
                if (onlyClear) continue;
                var part = (TrayTokenPart)Core.AddByPoint(point, tokenPart);
                part.Init(this);
                _area.Add(part);
            }
        }

        protected override void OnNeighbourPop(AbstractToken token, HashSet<AbstractToken> set)
        {
            if (IsFree)
                set.Add(this);
        }

        protected override void OnPop()
        {
            // One pop context takes one bug, even when it arrives through several parts and the
            // tray itself.
            if (_lastTrayTokenPopContext == popContext)
                return;

            _lastTrayTokenPopContext = popContext;

            // An empty tray ignores further pops, so the goal is never credited past MaxCount.
            if (_count <= 0)
                return;

            _count--;
            Core.PuzzleValues.IncTarget(PuzzleTargetType, TokenColor.All);
            BugFlight();
        }

        private void BugFlight()
        {
            var target = Core.GetFlightTarget(PuzzleTargetType);
            var bug = Core.Pool.Spawn(TrayMechanicNode.Instance.TrayBug);
            // The bug starts at the tray but on the target's depth layer, so it flies in front.
            var position = transform.position;
            position.z = target.z;
            bug.position = position;

            // OnKill runs when the flight completes or is killed, so the bug always returns to the
            // pool.
            bug.DOMove(target, 1.5f).SetEase(Ease.InQuad).OnKill(() =>
            {
                Core.Pool.Despawn(bug);
            });
        }

        protected override void LoadArgsImpl(JsonArgs args)
        {
            // Without args or ints the tray keeps its current values. Loading refills it.
            if (args == null || args.ints.IsEmpty() || !args.ints.ContainsKey("bugsCount"))
                return;

            _maxCount = Mathf.Clamp(args.ints["bugsCount"], 1, int.MaxValue);
            _count = _maxCount;
        }

        public override JsonArgs GetArgs()
        {
            var args = base.GetArgs();
            args.ints.Add("bugsCount", MaxCount);
            return args;
        }
    }
}
