// Stand-in for the grid library's RectPoint (Gamelogic.Grids): written from the project's callers.
using System;

namespace Gamelogic.Grids
{
    /// <summary>
    /// A point of a rectangular grid, also used as a direction. X grows to the east and Y grows to
    /// the north. It is a value: two points with the same coordinates are equal and hash alike,
    /// so points serve as dictionary and set keys.
    /// </summary>
    public struct RectPoint : IGridPoint<RectPoint>, IVectorPoint<RectPoint>, IEquatable<RectPoint>
    {
        public static readonly RectPoint Zero = new RectPoint(0, 0);

        public static readonly RectPoint North = new RectPoint(0, 1);
        public static readonly RectPoint East = new RectPoint(1, 0);
        public static readonly RectPoint South = new RectPoint(0, -1);
        public static readonly RectPoint West = new RectPoint(-1, 0);

        public static readonly RectPoint NorthEast = new RectPoint(1, 1);
        public static readonly RectPoint SouthEast = new RectPoint(1, -1);
        public static readonly RectPoint SouthWest = new RectPoint(-1, -1);
        public static readonly RectPoint NorthWest = new RectPoint(-1, 1);

        /// <summary>
        /// The four edge neighbour directions: East, North, West, South.
        /// </summary>
        public static readonly PointList<RectPoint> MainDirections = new PointList<RectPoint>
        {
            East, North, West, South
        };

        /// <summary>
        /// The four corner neighbour directions: NorthEast, NorthWest, SouthWest, SouthEast.
        /// </summary>
        public static readonly PointList<RectPoint> DiagonalDirections = new PointList<RectPoint>
        {
            NorthEast, NorthWest, SouthWest, SouthEast
        };

        private readonly int x;
        private readonly int y;

        public RectPoint(int x, int y)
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
        /// The number of edge steps between the points (the Manhattan distance).
        /// </summary>
        public int DistanceFrom(RectPoint other)
        {
            return Math.Abs(x - other.x) + Math.Abs(y - other.y);
        }

        public RectPoint Translate(RectPoint translation)
        {
            return new RectPoint(x + translation.x, y + translation.y);
        }

        public RectPoint Negate()
        {
            return new RectPoint(-x, -y);
        }

        public RectPoint ScaleUp(int factor)
        {
            return new RectPoint(x * factor, y * factor);
        }

        public bool Equals(RectPoint other)
        {
            return x == other.x && y == other.y;
        }

        public override bool Equals(object obj)
        {
            return obj is RectPoint && Equals((RectPoint)obj);
        }

        public override int GetHashCode()
        {
            return unchecked(x * 397 ^ y);
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ")";
        }

        public static RectPoint operator +(RectPoint p, RectPoint q)
        {
            return p.Translate(q);
        }

        public static RectPoint operator -(RectPoint p, RectPoint q)
        {
            return p.Translate(q.Negate());
        }

        public static RectPoint operator -(RectPoint p)
        {
            return p.Negate();
        }

        public static RectPoint operator *(RectPoint p, int factor)
        {
            return p.ScaleUp(factor);
        }

        public static RectPoint operator *(int factor, RectPoint p)
        {
            return p.ScaleUp(factor);
        }

        public static bool operator ==(RectPoint p, RectPoint q)
        {
            return p.Equals(q);
        }

        public static bool operator !=(RectPoint p, RectPoint q)
        {
            return !p.Equals(q);
        }
    }
}
