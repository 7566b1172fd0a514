// Stand-in for the grid library's FlatHexPoint (Gamelogic.Grids): written from the project's callers.
using System;

namespace Gamelogic.Grids
{
    /// <summary>
    /// A point of a hex grid whose cells have a flat top (FlatHexMap places it); axial coordinates.
    /// </summary>
    public struct FlatHexPoint : IGridPoint<FlatHexPoint>, IVectorPoint<FlatHexPoint>, IEquatable<FlatHexPoint>
    {
        private readonly int x;
        private readonly int y;

        public FlatHexPoint(int x, int y)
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
        public int DistanceFrom(FlatHexPoint other)
        {
            int dx = x - other.x;
            int dy = y - other.y;
            return (Math.Abs(dx) + Math.Abs(dy) + Math.Abs(dx + dy)) / 2;
        }

        public FlatHexPoint Translate(FlatHexPoint translation)
        {
            return new FlatHexPoint(x + translation.x, y + translation.y);
        }

        public FlatHexPoint Negate()
        {
            return new FlatHexPoint(-x, -y);
        }

        public bool Equals(FlatHexPoint other)
        {
            return x == other.x && y == other.y;
        }

        public override bool Equals(object obj)
        {
            return obj is FlatHexPoint && Equals((FlatHexPoint)obj);
        }

        public override int GetHashCode()
        {
            return unchecked(x * 397 ^ y);
        }
    }
}
