// Stand-in for the grid library's IGridBuilderBase (Gamelogic.Grids): written from the project's callers.
namespace Gamelogic.Grids
{
    /// <summary>
    /// Marks a component that builds a grid.
    /// </summary>
    public interface IGridBuilderBase
    {
    }
}
