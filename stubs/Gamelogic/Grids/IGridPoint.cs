// Stand-in for the grid library's IGridPoint (Gamelogic.Grids): written from the project's callers.
namespace Gamelogic.Grids
{
    /// <summary>
    /// A point of a grid; every point type measures its distance to another point of its kind.
    /// </summary>
    public interface IGridPoint<TPoint> where TPoint : IGridPoint<TPoint>
    {
        /// <summary>
        /// The number of grid steps between the two points.
        /// </summary>
        int DistanceFrom(TPoint other);
    }
}
