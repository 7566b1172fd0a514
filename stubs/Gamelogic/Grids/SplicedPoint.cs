// Stand-in for the grid library's SplicedPoint (Gamelogic.Grids): written from the project's callers.
using System;
using System.Collections.Generic;

namespace Gamelogic.Grids
{
    /// <summary>
    /// A sub-cell of a base grid cell: the base point and the index I of the part inside it.
    /// </summary>
    public struct SplicedPoint<TBasePoint> : IGridPoint<SplicedPoint<TBasePoint>>, IEquatable<SplicedPoint<TBasePoint>>
        where TBasePoint : IGridPoint<TBasePoint>
    {
        private readonly TBasePoint basePoint;
        private readonly int i;

        public SplicedPoint(TBasePoint basePoint, int i)
        {
            this.basePoint = basePoint;
            this.i = i;
        }

        public TBasePoint BasePoint
        {
            get { return basePoint; }
        }

        public int I
        {
            get { return i; }
        }

        /// <summary>
        /// The distance between the base cells; parts of one cell are 0 apart.
        /// </summary>
        public int DistanceFrom(SplicedPoint<TBasePoint> other)
        {
            return basePoint.DistanceFrom(other.basePoint);
        }

        public bool Equals(SplicedPoint<TBasePoint> other)
        {
            return i == other.i && EqualityComparer<TBasePoint>.Default.Equals(basePoint, other.basePoint);
        }

        public override bool Equals(object obj)
        {
            return obj is SplicedPoint<TBasePoint> && Equals((SplicedPoint<TBasePoint>)obj);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(basePoint, i);
        }

        public override string ToString()
        {
            return "(" + basePoint + " | " + i + ")";
        }

        public static bool operator ==(SplicedPoint<TBasePoint> p, SplicedPoint<TBasePoint> q)
        {
            return p.Equals(q);
        }

        public static bool operator !=(SplicedPoint<TBasePoint> p, SplicedPoint<TBasePoint> q)
        {
            return !p.Equals(q);
        }
    }
}
