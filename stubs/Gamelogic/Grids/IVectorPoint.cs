// Stand-in for the grid library's IVectorPoint (Gamelogic.Grids): written from the project's callers.
namespace Gamelogic.Grids
{
    /// <summary>
    /// A point that can also be used as a vector: it can be added to another point and negated.
    /// </summary>
    public interface IVectorPoint<TPoint> where TPoint : IVectorPoint<TPoint>
    {
        TPoint Translate(TPoint translation);

        TPoint Negate();
    }
}
