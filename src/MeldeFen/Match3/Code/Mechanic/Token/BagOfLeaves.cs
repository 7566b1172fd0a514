/*
 * A 2x2 bag token that takes several pops and then bursts, laying treasures and covers on the
 * board. When added to the model it fills the other cells of its square with BoomBoxPart tokens
 * that pass pops on to it, and when removed it clears those cells again. Each pop, whether its own
 * or a part's, lowers Level once per pop context, and the sprite follows Level. Once removed by a
 * pop it bursts, and a static stack makes bursts run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Control;
using MeldeFen.Match3.Code.Mechanic.IntMechanic;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using Gamelogic.Grids;
using UnityEngine;
using Object = UnityEngine.Object;

namespace MeldeFen.Match3.Code.Mechanic.Token
{
    public class BagOfLeaves : AbstractToken, ICanUpdateTarget
    {
        public BoomBoxPart tokenPart;

        private readonly RectPoint _size = new RectPoint(2, 2);

        private readonly HashSet<BoomBoxPart> _area = new HashSet<BoomBoxPart>();

        /// <summary>
        /// Shared by every bag. The bag on top is the one bursting, and bags below it wait their
        /// turn.
        /// </summary>
        private static readonly Stack<BagOfLeaves> Stack = new Stack<BagOfLeaves>();

        private int _level;

        /// <summary>
        /// Holds the pop context that last lowered Level, so a pop that reaches the bag through
        /// several parts counts only once.
        /// </summary>
        private M3Core.PopContext _lastPopContext;

        private void OnEnable()
        {
            OnRemovedFromModelEvent += OnRemoved;
            OnAddedToModelEvent += OnAdded;
            UpdateForToolbarTileViewEvent += UpdateToolbarTile;
            OnRemovedByPopEvent += RemovedByPop;
        }

        private void OnDisable()
        {
            OnRemovedFromModelEvent -= OnRemoved;
            OnAddedToModelEvent -= OnAdded;
            UpdateForToolbarTileViewEvent -= UpdateToolbarTile;
            OnRemovedByPopEvent -= RemovedByPop;
        }

        private void RemovedByPop()
        {
            Boom();
        }

        private void UpdateToolbarTile()
        {
            sprite.scale = Vector3.one * 0.5f;
            sprite.transform.ResetLocalPosition();
        }

        private void OnAdded()
        {
            UpdateArea();
        }

        private void OnRemoved()
        {
            UpdateArea(true);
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
            // The context that brought Level down to 1 is the stored one, so from Level 3 removal
            // needs at least a third, separate pop context.
            get { return _level <= 1 && popContext != _lastPopContext && IsFree; }
        }

        public int Level
        {
            get { return _level; }
            set
            {
                _level = value;
                // The sprite index is 4 minus Level, clamped to 1..3. Level 3 shows BigBag1, 2
                // shows BigBag2, and 1 or 0 show BigBag3.
                sprite.SetSprite("BigBag" + Mathf.Clamp(3 - Level + 1, 1, 3));
            }
        }

        public override void Clear()
        {
            base.Clear();

            Stack.Clear();
            Level = 3;
        }

        private void UpdateArea(bool onlyClear = false)
        {
            _area.Clear();

            IterateOverAreaPoints(onlyClear, UpdateAreaPoint);
        }

        private void IterateOverAreaPoints(bool onlyClear, Action<bool, int, int> updateAreaPoint)
        {
            for (var x = Point.X; x < Point.X + _size.X; x++)
            {
                for (var y = Point.Y; y < Point.Y + _size.Y; y++)
                {
                    updateAreaPoint(onlyClear, x, y);
                }
            }
        }

        /// <summary>
        /// Handles one cell of the square. The bag's own cell and cells that are missing or
        /// invisible are skipped; any token there is removed, and unless onlyClear a BoomBoxPart
        /// linked to this bag takes its place. For Point (3,5) the parts go to (4,5), (3,6) and
        /// (4,6).
        /// </summary>
        private void UpdateAreaPoint(bool onlyClear, int x, int y)
        {
            var point = new RectPoint(x, y);

            if (point == Point)
                return;

            if (!Core.Cells.ContainsKey(point) || !Core.Cells[point].IsVisible)
                return;

            Core.RemoveByPoint(point);

            if (!onlyClear)
            {
                var part = (BoomBoxPart)Core.AddByPoint(point, tokenPart);
                part.Init(this);
                _area.Add(part);
            }
        }

        protected override void OnNeighbourPop(AbstractToken token, HashSet<AbstractToken> set)
        {
            if (IsFree)
                set.Add(this);
        }

        public void PartPop(M3Core.PopContext context)
        {
            PopImpl(context);
        }

        protected override void OnPop()
        {
            PopImpl(popContext);
        }

        /// <summary>
        /// A second call with the same context is ignored, for example when a pop hits the bag and
        /// its parts together. Level never drops below 0.
        /// </summary>
        private void PopImpl(M3Core.PopContext context)
        {
            if (_lastPopContext == context)
                return;

            _lastPopContext = context;

            Level = Mathf.Clamp(Level - 1, 0, int.MaxValue);
        }

        private void Boom()
        {
            // A burst is already running, so this bag is queued under it and returns.
            if (Stack.Count > 0 && !Stack.Contains(this))
            {
                var running = Stack.Pop();
                Stack.Push(this);
                Stack.Push(running);
                return;
            }

            // Marks a burst in progress while BoomImpl runs; a queued bag is on the stack already.
            if (!Stack.Contains(this))
                Stack.Push(this);

            print("BOOOM!");
            BoomImpl();

            // Removes this bag's entry. A bag queued underneath while BoomImpl ran is now on top
            // and bursts next through the recursive call.
            Stack.Pop();

            if (Stack.Count > 0)
            {
                Stack.Peek().Boom();
            }
        }

        private void BoomImpl()
        {
            Core.SoundController.Play(CellMechanicNode.Instance.SavedBlackieSound, 1);

            // The union of the victims BombMatch5.GetVictimsByPivot returns for each of the four
            // square cells.
            var bomb5Victims = new OrderedSet<RectPoint>();

            IterateOverAreaPoints(false,
                (onlyClear, x, y) => bomb5Victims.AddRange(BombMatch5.GetVictimsByPivot(new RectPoint(x, y))));

            // Cells already covered by treasures on the board. Free cells must avoid these as well
            // as cells that hold a treasure themselves.
            var boardTreasurePoints = (from cell in Core.Cells.Values
                                       where cell["TreasureCell"] > 0
                                       from point in cell.GetMechanic<TreasureCellIntMechanic>().GetTreasurePoints()
                                       select point);

            var freeCells =
                (from point in bomb5Victims
                 where Core.Cells.ContainsKey(point)
                 let item = Core.Cells[point]
                 where item.IsVisible && item["TreasureCell"] == 0 && !boardTreasurePoints.Contains(item.Point)
                 select point)
                    .ToList();

            var treasures = new List<RectPoint[]>();

            var freeCellsCopy = new List<RectPoint>(freeCells);
            var dirs = new List<RectPoint>(RectPoint.MainDirections);
            // Tries to find up to four pairs of orthogonally adjacent free cells in at most 50
            // tries. Each try takes a random cell and the first shuffled direction whose neighbour
            // is still free, then both cells leave the pool. A cell with no free neighbour uses up
            // a try without giving a pair.
            for (var iTries = 0; treasures.Count < 4 && iTries < 50 && freeCellsCopy.Count >= 2; iTries++)
            {
                var p1 = freeCellsCopy.RandomItem();

                dirs.Shuffle();
                foreach (var dir in dirs)
                {
                    var p2 = p1 + dir;
                    if (freeCellsCopy.Contains(p2))
                    {
                        treasures.Add(new[] { p1, dir });
                        freeCellsCopy.Remove(p1);
                        freeCellsCopy.Remove(p2);
                        break;
                    }
                }
            }

            // Each missing treasure is taken off the Treasures target; with 3 pairs found, the
            // amount drops by 1. The target text is then redrawn.
            if (treasures.Count < 4)
            {
                print("Couldn't fit all 4 treasures! " + treasures.Count);

                print("UPDATING TARGET:");
                var core = Singleton<M3Core>.Instance;
                var type = PuzzleTargetType.Treasures;
                var target = core.targets.FirstOrDefault(t => t.Type == type);
                if (target != null)
                {
                    print("TARGET was: " + target.amount);
                    target.amount -= 4 - treasures.Count;
                    print("TARGET now: " + target.amount);
                }

                core.UIController.SetTargetText(core.targets, core.PuzzleValues);
            }

            foreach (var point in freeCells)
            {
                var cell = Core.Cells[point];

                var freeNeighbours = (from dir in RectPoint.MainDirections
                                      where bomb5Victims.Contains(point + dir)
                                      select dir).Count();

                // A free cell whose four orthogonal neighbours are all bomb victims gets cover 2;
                // edge cells of the area get 1.
                var coverLevel = freeNeighbours == 4 ? 2 : 1;

                cell["CoverCell"] = coverLevel;
            }

            foreach (var treasure in treasures)
            {
                AddTreasure(treasure);
            }
        }

        /// <summary>
        /// treasure holds the first cell and the direction to its partner. The cell gets
        /// TreasureCell 1, and its direction is that direction's index in
        /// TreasureCellIntMechanic.TreasureDirections, taken modulo 4.
        /// </summary>
        private void AddTreasure(IList<RectPoint> treasure)
        {
            var cell = Core.Cells[treasure[0]];

            cell["TreasureCell"] = 1;
            cell.GetMechanic<TreasureCellIntMechanic>().TreasureDirection =
                Array.IndexOf(TreasureCellIntMechanic.TreasureDirections, treasure[1]) % 4;
        }

        public void UpdateTarget()
        {
            M3EditorUtils.UpdateTarget(PuzzleTargetType.Treasures);
        }

        public bool CanChangeCollectableNumber
        {
            get { return false; }
        }
    }
}
