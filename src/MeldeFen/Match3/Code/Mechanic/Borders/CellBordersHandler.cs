/*
 * Draws borders around visible cells. A cell gets edge and corner pieces toward neighbours that
 * are absent from the core's cell map or hidden, and an invisible cell has all its pieces removed.
 * The prefab arrays come from the cell mechanic node when this class is first initialised.
 */
using MeldeFen.Match3.Code.Mechanic.Node;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Borders
{
    public class CellBordersHandler : AbstractBordersHandler
    {
        private readonly CellController _cell;
        
        private static readonly Transform[][] ArraysImpl =
        {
            CellMechanicNode.Instance.CellBorders, CellMechanicNode.Instance.CellOutCorners,
            CellMechanicNode.Instance.CellRightInCorners
        };

        public CellBordersHandler(CellController cell):base(cell.transform)
        {
            _cell = cell;
        }

        protected override bool CanHaveBorders
        {
            get { return _cell.IsVisible; }
        }

        protected override RectPoint Point
        {
            get { return _cell.Point; }
        }

        protected override Transform[][] Arrays
        {
            get { return ArraysImpl; }
        }

        protected override bool HasBorderWith(RectPoint point)
        {
            var cell = !_cell.Core.Cells.ContainsKey(point) ? null : _cell.Core.Cells[point];
            return cell == null || !cell.IsVisible;
        }
    }
}
