// Stand-in for the grid library's IMap (Gamelogic.Grids): written from the project's callers.
using UnityEngine;

namespace Gamelogic.Grids
{
    /// <summary>
    /// Converts grid points to positions in the plane (the inherited indexer) and positions back
    /// to the grid point of the cell that holds them.
    /// </summary>
    public interface IMap<TPoint> : IGridToWorldMap<TPoint> where TPoint : IGridPoint<TPoint>
    {
        /// <summary>
        /// Gets the point of the cell that contains the specified position.
        /// </summary>
        TPoint this[Vector2 worldPoint] { get; }
    }
}
