/*
 * Border handler for board cells. A cell gets edges only while it is visible, and a neighbor
 * counts as bordering when it is missing from the board's cell map or is hidden.
 */
using Assets.MeldeFen.Match3;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Borders
{
    public class CellBordersHandler : AbstractBordersHandler
    {
        private readonly CellController cell;

        /// <summary>
        /// This static initializer reads M3Prefabs.Instance when the type is first used, so the
        /// prefabs must be loaded by then.
        /// </summary>
        private static readonly Transform[][] arrays =
        {
            M3Prefabs.Instance.cellBorders,
            M3Prefabs.Instance.cellOutCorners,
            M3Prefabs.Instance.cellRightInCorners
        };

        public CellBordersHandler(CellController _cell, M3Core m3Core) : base(_cell.transform, m3Core)
        {
            cell = _cell;
        }

        protected override bool CanHaveBorders
        {
            get { return cell.IsVisible; }
        }

        protected override RectPoint Point
        {
            get { return cell.Point; }
        }

        protected override Transform[][] Arrays
        {
            get { return arrays; }
        }

        protected override bool HasBorderWith(RectPoint point)
        {
            CellController controller = cell.m3Core.Cells.ContainsKey(point) ? cell.m3Core.Cells[point] : null;
            return controller == null || !controller.IsVisible;
        }
    }
}
