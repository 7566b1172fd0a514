// Stand-in for the grid library's PointList (Gamelogic.Grids): written from the project's callers.
using System.Collections;
using System.Collections.Generic;

namespace Gamelogic.Grids
{
    /// <summary>
    /// An ordered list of grid points, such as the neighbour directions of a point type.
    /// </summary>
    public class PointList<TPoint> : IList<TPoint> where TPoint : IGridPoint<TPoint>
    {
        private readonly List<TPoint> points;

        public PointList()
        {
            points = new List<TPoint>();
        }

        public PointList(IEnumerable<TPoint> points)
        {
            this.points = new List<TPoint>(points);
        }

        public int Count
        {
            get { return points.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public TPoint this[int index]
        {
            get { return points[index]; }
            set { points[index] = value; }
        }

        public void Add(TPoint point)
        {
            points.Add(point);
        }

        public void Insert(int index, TPoint point)
        {
            points.Insert(index, point);
        }

        public bool Remove(TPoint point)
        {
            return points.Remove(point);
        }

        public void RemoveAt(int index)
        {
            points.RemoveAt(index);
        }

        public void Clear()
        {
            points.Clear();
        }

        public bool Contains(TPoint point)
        {
            return points.Contains(point);
        }

        public int IndexOf(TPoint point)
        {
            return points.IndexOf(point);
        }

        public void CopyTo(TPoint[] array, int arrayIndex)
        {
            points.CopyTo(array, arrayIndex);
        }

        public List<TPoint>.Enumerator GetEnumerator()
        {
            return points.GetEnumerator();
        }

        IEnumerator<TPoint> IEnumerable<TPoint>.GetEnumerator()
        {
            return points.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return points.GetEnumerator();
        }

        public override string ToString()
        {
            return "[" + string.Join(", ", points) + "]";
        }
    }
}
