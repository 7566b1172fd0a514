using System;
using MeldeFen.Match3.Code.Mechanic.CustomMechanic;
using MeldeFen.Match3.Code.Pool;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    /// <summary>
    /// Holds the dividers' pieces, solid and wooden by lives left, and answers whether a divider
    /// stands between two neighbouring cells.
    /// </summary>
    public class CellDividersMechanicNode : MechanicNode<CellDividersMechanicNode>
    {
        [PoolIt]
        public Transform Border;
        [PoolIt]
        public Transform[] WoodBorders;

        /// <summary>
        /// True when either cell has a divider on the side facing the other.
        /// </summary>
        public static bool IsThereBorderBetween(RectPoint p1, RectPoint p2)
        {
            return HasBorderToward(p1, p2) || HasBorderToward(p2, p1);
        }

        private static bool HasBorderToward(RectPoint from, RectPoint to)
        {
            CellController cell;
            if (!M3Core.Instance.Cells.TryGetValue(from, out cell)) return false;
            var dividers = cell.GetMechanic<CellDividersMechanic>();
            return dividers != null && dividers.HasBorderWith(to);
        }

        /// <summary>
        /// Raises (or, with a negative delta, lowers) the divider on p1's side facing p2.
        /// </summary>
        public void IncBorderBetween(RectPoint p1, RectPoint p2, int delta)
        {
            var side = Array.IndexOf(CellController.BorderDirections, p2 - p1);
            M3Core.Instance.Cells[p1].GetMechanic<CellDividersMechanic>().IncBorderIndex(side, delta);
            UpdateDividers();
        }

        /// <summary>
        /// A divider that went or came changes where tokens may fall, so every column is checked
        /// again.
        /// </summary>
        public static void UpdateDividers()
        {
            var gravity = M3Core.Instance.Gravity;
            for (var x = 0; x < gravity.TEST_MarkedForFallDown.Length; x++)
            {
                gravity.TEST_MarkedForFallDown[x] = true;
            }
        }
    }
}
