// Stand-in for the grid library's PointyHexPoint (Gamelogic.Grids): written from the project's callers.
using System;

namespace Gamelogic.Grids
{
    /// <summary>
    /// A point of a hex grid whose cells have a pointed top (PointyHexMap places it); axial coordinates.
    /// </summary>
    public struct PointyHexPoint : IGridPoint<PointyHexPoint>, IVectorPoint<PointyHexPoint>, IEquatable<PointyHexPoint>
    {
        private readonly int x;
        private readonly int y;

        public PointyHexPoint(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public int X
        {
            get { return x; }
        }

        public int Y
        {
            get { return y; }
        }

        /// <summary>
        /// The number of steps between neighbouring hexes; the third axial coordinate is -X-Y.
        /// </summary>
        public int DistanceFrom(PointyHexPoint other)
        {
            int dx = x - other.x;
            int dy = y - other.y;
            return (Math.Abs(dx) + Math.Abs(dy) + Math.Abs(dx + dy)) / 2;
        }

        public PointyHexPoint Translate(PointyHexPoint translation)
        {
            return new PointyHexPoint(x + translation.x, y + translation.y);
        }

        public PointyHexPoint Negate()
        {
            return new PointyHexPoint(-x, -y);
        }

        public bool Equals(PointyHexPoint other)
        {
            return x == other.x && y == other.y;
        }

        public override bool Equals(object obj)
        {
            return obj is PointyHexPoint && Equals((PointyHexPoint)obj);
        }

        public override int GetHashCode()
        {
            return unchecked(x * 397 ^ y);
        }
    }
}
