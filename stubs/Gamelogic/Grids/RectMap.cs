// Stand-in for the grid library's RectMap (Gamelogic.Grids): written from the project's callers.
using System;
using UnityEngine;

namespace Gamelogic.Grids
{
    /// <summary>
    /// Maps RectPoint (x, y) to the cell centre (x * width, y * height), and a position back to the
    /// cell whose centre is nearest (a position exactly halfway goes to the higher cell).
    /// </summary>
    public class RectMap : AbstractMap<RectPoint>
    {
        public RectMap(Vector2 cellDimensions) : base(cellDimensions)
        {
        }

        public override Vector2 GridToWorld(RectPoint point)
        {
            return new Vector2(point.X * cellDimensions.x, point.Y * cellDimensions.y);
        }

        public override RectPoint RawWorldToGrid(Vector2 point)
        {
            return new RectPoint(
                (int)Math.Floor(point.x / cellDimensions.x + 0.5f),
                (int)Math.Floor(point.y / cellDimensions.y + 0.5f));
        }
    }
}
