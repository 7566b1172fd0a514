// Stand-in for the grid library's ISplicedVectorPoint (Gamelogic.Grids): written from the project's callers.
namespace Gamelogic.Grids
{
    /// <summary>
    /// A point made of a base (vector) point and the index of a sub-cell inside that base cell.
    /// </summary>
    public interface ISplicedVectorPoint<TPoint, TBasePoint>
        where TBasePoint : IVectorPoint<TBasePoint>, IGridPoint<TBasePoint>
    {
        TBasePoint BasePoint { get; }

        int I { get; }
    }
}
