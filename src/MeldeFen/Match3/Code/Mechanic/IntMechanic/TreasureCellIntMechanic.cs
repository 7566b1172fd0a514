/*
 * A treasure on a cell: its int value gives how many cells past this one it covers, and its
 * direction is an index into the border directions. Changing the direction redraws the cover
 * parts, turned by -90 degrees per index step. The direction is loaded from and saved to the JSON
 * args under "direction", and Rotate steps it through the directions in turn.
 */
using System.Collections.Generic;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code.Mechanic.Node;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.IntMechanic
{
    /// <summary>
    /// A treasure buried under covers: it starts on this cell and lies over one more cell per
    /// level in its direction. It is found when no cell it lies under is covered any more.
    /// </summary>
    public class TreasureCellIntMechanic : AbstractCellIntMechanic
    {
        public static readonly RectPoint[] TreasureDirections = CellController.BorderDirections;

        private int _treasureDirection;

        public TreasureCellIntMechanic(CellController cell) : base(cell)
        {
        }

        public override string MechanicKey
        {
            get { return "TreasureCell"; }
        }

        public override int ValuesLimit
        {
            get { return 4; }
        }

        public int TreasureDirection
        {
            get { return _treasureDirection; }
            set
            {
                _treasureDirection = value;
                UpdateMechanicView();
            }
        }

        public OrderedSet<RectPoint> GetTreasurePoints()
        {
            var points = new OrderedSet<RectPoint>();
            // Runs IntValue + 1 times, so the start cell is always included. For example, IntValue
            // 2 with direction step d gives Point, Point + d and Point + 2d.
            for (var i = 0; i <= IntValue; i++)
            {
                points.Add(Cell.Point + TreasureDirections[_treasureDirection] * i);
            }
            return points;
        }

        public Transform GetTreasure()
        {
            return Cell.parts["treasure"];
        }

        protected override void UpdateMechanicView()
        {
            // Each direction index turns the part a further -90 degrees about Z.
            CoverCellIntMechanic.UpdateCoverView(Cell, "treasure", IntValue, MechanicNode<TreasureMechanicNode>.Instance.Treasures,
                part => part.SetRotationZ(-90 * _treasureDirection));
        }

        protected override void LoadArgsInternal(JsonArgs args)
        {
            int direction;
            // When the key is missing, TryGetValue leaves direction at 0, so such args load as
            // direction index 0. The direction is set before the base load runs.
            args.mechArgs[MechanicKey].TryGetValue("direction", out direction);
            _treasureDirection = direction;
            base.LoadArgsInternal(args);
        }

        public override void SetArgs(JsonArgs args)
        {
            base.SetArgs(args);
            // A cell with no treasure value writes no direction.
            if (IntValue == 0) return;
            args.mechArgs[MechanicKey]["direction"] = _treasureDirection;
        }

        public override bool Rotate()
        {
            // The last index wraps back to 0.
            TreasureDirection = (_treasureDirection + 1) % TreasureDirections.Length;
            return true;
        }
    }
}
