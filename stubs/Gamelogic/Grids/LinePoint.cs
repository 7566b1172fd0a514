// Stand-in for the grid library's LinePoint (Gamelogic.Grids): written from the project's callers.
using System;

namespace Gamelogic.Grids
{
    /// <summary>
    /// A point of a one-dimensional grid: an index that converts to and from int.
    /// </summary>
    public struct LinePoint : IGridPoint<LinePoint>, IVectorPoint<LinePoint>, IEquatable<LinePoint>
    {
        private readonly int index;

        public LinePoint(int index)
        {
            this.index = index;
        }

        public int DistanceFrom(LinePoint other)
        {
            return Math.Abs(index - other.index);
        }

        public LinePoint Translate(LinePoint translation)
        {
            return new LinePoint(index + translation.index);
        }

        public LinePoint Negate()
        {
            return new LinePoint(-index);
        }

        public bool Equals(LinePoint other)
        {
            return index == other.index;
        }

        public override bool Equals(object obj)
        {
            return obj is LinePoint && Equals((LinePoint)obj);
        }

        public override int GetHashCode()
        {
            return index;
        }

        public override string ToString()
        {
            return index.ToString();
        }

        public static implicit operator int(LinePoint point)
        {
            return point.index;
        }

        public static implicit operator LinePoint(int index)
        {
            return new LinePoint(index);
        }

        public static bool operator ==(LinePoint p, LinePoint q)
        {
            return p.Equals(q);
        }

        public static bool operator !=(LinePoint p, LinePoint q)
        {
            return !p.Equals(q);
        }
    }
}
