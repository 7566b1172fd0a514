// Stand-in for the grid library's AbstractMap (Gamelogic.Grids): written from the project's callers.
using System;
using UnityEngine;

namespace Gamelogic.Grids
{
    /// <summary>
    /// Base of the maps between grid points and positions in the plane. A subclass gives the raw
    /// conversions (GridToWorld and RawWorldToGrid, cell centres around the origin); the map adds
    /// the offset that WithWindow and AlignMiddleCenter set. The map indexers and To3DXY use the
    /// offset. WithWindow and AlignMiddleCenter return adjusted copies and leave this map alone.
    /// </summary>
    public abstract class AbstractMap<TPoint> : IMap<TPoint> where TPoint : IGridPoint<TPoint>
    {
        /// <summary>
        /// The width and height of one cell.
        /// </summary>
        protected readonly Vector2 cellDimensions;

        private Rect window;
        private Vector2 offset;

        protected AbstractMap(Vector2 cellDimensions)
        {
            this.cellDimensions = cellDimensions;
            window = new Rect(0f, 0f, 0f, 0f);
            offset = new Vector2(0f, 0f);
        }

        public Vector2 CellDimensions
        {
            get { return cellDimensions; }
        }

        /// <summary>
        /// The rectangle that AlignMiddleCenter centres the grid in.
        /// </summary>
        public Rect Window
        {
            get { return window; }
        }

        /// <summary>
        /// The shift that is added to every raw position.
        /// </summary>
        public Vector2 Offset
        {
            get { return offset; }
        }

        /// <summary>
        /// The centre of the cell of the point, before the offset is added.
        /// </summary>
        public abstract Vector2 GridToWorld(TPoint point);

        /// <summary>
        /// The point of the cell that contains the position, before the offset is taken away.
        /// </summary>
        public abstract TPoint RawWorldToGrid(Vector2 point);

        /// <summary>
        /// The centre of the cell of the point, with the offset.
        /// </summary>
        public Vector2 this[TPoint point]
        {
            get
            {
                var raw = GridToWorld(point);
                return new Vector2(raw.x + offset.x, raw.y + offset.y);
            }
        }

        /// <summary>
        /// The point of the cell that contains the position (the nearest cell centre).
        /// </summary>
        public TPoint this[Vector2 worldPoint]
        {
            get { return RawWorldToGrid(new Vector2(worldPoint.x - offset.x, worldPoint.y - offset.y)); }
        }

        /// <summary>
        /// A copy of this map that aligns grids inside the window.
        /// </summary>
        public AbstractMap<TPoint> WithWindow(Rect window)
        {
            var copy = (AbstractMap<TPoint>)MemberwiseClone();
            copy.window = window;
            return copy;
        }

        /// <summary>
        /// A copy of this map shifted so that the rectangle around all the cells of the grid has
        /// its centre at the centre of the window.
        /// </summary>
        public AbstractMap<TPoint> AlignMiddleCenter(IGridSpace<TPoint> grid)
        {
            if (grid == null)
            {
                throw new ArgumentNullException("grid");
            }

            float halfWidth = cellDimensions.x / 2f;
            float halfHeight = cellDimensions.y / 2f;
            bool any = false;
            float xMin = 0f, xMax = 0f, yMin = 0f, yMax = 0f;

            foreach (var point in grid)
            {
                var centre = GridToWorld(point);
                if (!any || centre.x - halfWidth < xMin) xMin = centre.x - halfWidth;
                if (!any || centre.x + halfWidth > xMax) xMax = centre.x + halfWidth;
                if (!any || centre.y - halfHeight < yMin) yMin = centre.y - halfHeight;
                if (!any || centre.y + halfHeight > yMax) yMax = centre.y + halfHeight;
                any = true;
            }

            float windowCentreX = window.x + window.width / 2f;
            float windowCentreY = window.y + window.height / 2f;

            var copy = (AbstractMap<TPoint>)MemberwiseClone();
            copy.offset = any
                ? new Vector2(windowCentreX - (xMin + xMax) / 2f, windowCentreY - (yMin + yMax) / 2f)
                : new Vector2(windowCentreX, windowCentreY);
            return copy;
        }

        /// <summary>
        /// This map in the x-y plane of 3D space, at depth z.
        /// </summary>
        public IMap3D<TPoint> To3DXY(float z = 0f)
        {
            return new Map3DXY<TPoint>(this, z);
        }

        /// <summary>
        /// This map in the x-z plane of 3D space, at height y.
        /// </summary>
        public IMap3D<TPoint> To3DXZ(float y = 0f)
        {
            return new Map3DXZ<TPoint>(this, y);
        }
    }
}
