// Stand-in for the grid library's ICell (Gamelogic.Grids): written from the project's callers.
namespace Gamelogic.Grids
{
    /// <summary>
    /// Marks an object that can be put in a grid cell.
    /// </summary>
    public interface ICell
    {
    }
}
