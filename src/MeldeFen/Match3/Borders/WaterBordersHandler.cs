/*
 * Draws water edges around cells that have an arrow. A neighbor with no cell or no arrow counts as
 * bordering, so the edges trace the outline of each arrow region.
 */
using Assets.MeldeFen.Match3;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Borders
{
    public class WaterBordersHandler : AbstractBordersHandler
    {
        private readonly CellController _cell;

        private static readonly Transform[][] arrays =
        {
            M3Prefabs.Instance.waterBorders,
            M3Prefabs.Instance.waterOutCorners,
            M3Prefabs.Instance.waterRightInCorners
        };

        public WaterBordersHandler(CellController c, M3Core m3Core) : base(c.transform, m3Core)
        {
            _cell = c;
        }

        protected override bool CanHaveBorders
        {
            // Once the arrow is gone, the next UpdateBorders despawns all of this cell's water
            // pieces.
            get { return _cell.HasArrow; }
        }

        protected override RectPoint Point
        {
            get { return _cell.Point; }
        }

        protected override Transform[][] Arrays
        {
            get { return arrays; }
        }

        protected override bool HasBorderWith(RectPoint point)
        {
            CellController controller;
            m3Core.Cells.TryGetValue(point, out controller);
            return controller == null || !controller.HasArrow;
        }
    }
}
