// Stand-in for the grid library's RectGrid (Gamelogic.Grids): written from the project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Gamelogic.Grids
{
    /// <summary>
    /// A rectangular grid of cells holding TCell values, indexed by RectPoint. Enumerating it
    /// yields the points of the grid, row by row from Y = 0, each row from X = 0.
    /// </summary>
    public class RectGrid<TCell> : IGrid<TCell, RectPoint>
    {
        private readonly int width;
        private readonly int height;
        private readonly TCell[,] cells;

        private RectGrid(int width, int height)
        {
            if (width < 0 || height < 0)
            {
                throw new ArgumentOutOfRangeException(width < 0 ? "width" : "height");
            }

            this.width = width;
            this.height = height;
            cells = new TCell[width, height];
        }

        /// <summary>
        /// Creates a grid with the points (x, y) for 0 &lt;= x &lt; width and 0 &lt;= y &lt; height.
        /// Every cell starts with default(TCell).
        /// </summary>
        public static RectGrid<TCell> Rectangle(int width, int height)
        {
            return new RectGrid<TCell>(width, height);
        }

        public int Width
        {
            get { return width; }
        }

        public int Height
        {
            get { return height; }
        }

        /// <summary>
        /// Gets or sets the cell at the point; a point outside the grid throws.
        /// </summary>
        public TCell this[RectPoint point]
        {
            get
            {
                CheckContains(point);
                return cells[point.X, point.Y];
            }
            set
            {
                CheckContains(point);
                cells[point.X, point.Y] = value;
            }
        }

        object IGrid<RectPoint>.this[RectPoint point]
        {
            get { return this[point]; }
            set { this[point] = (TCell)value; }
        }

        public bool Contains(RectPoint point)
        {
            return point.X >= 0 && point.X < width && point.Y >= 0 && point.Y < height;
        }

        /// <summary>
        /// The points of the grid next to the point along the main directions.
        /// </summary>
        public IEnumerable<RectPoint> GetAllNeighbors(RectPoint point)
        {
            foreach (var direction in RectPoint.MainDirections)
            {
                var neighbor = point + direction;
                if (Contains(neighbor))
                {
                    yield return neighbor;
                }
            }
        }

        public IGrid<TNewCell, RectPoint> CloneStructure<TNewCell>()
        {
            return RectGrid<TNewCell>.Rectangle(width, height);
        }

        public IEnumerable<RectPoint> GetLargeSet(int n)
        {
            for (int y = -n; y <= n; y++)
            {
                for (int x = -n; x <= n; x++)
                {
                    yield return new RectPoint(x, y);
                }
            }
        }

        public IEnumerable<RectPoint> GetStoragePoints()
        {
            return this;
        }

        public IEnumerable<TCell> Values
        {
            get { return this.Select(point => this[point]); }
        }

        IEnumerable IGrid<RectPoint>.Values
        {
            get { return Values; }
        }

        public IEnumerator<RectPoint> GetEnumerator()
        {
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    yield return new RectPoint(x, y);
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void CheckContains(RectPoint point)
        {
            if (!Contains(point))
            {
                throw new IndexOutOfRangeException("The point " + point + " is not in the grid.");
            }
        }
    }
}
