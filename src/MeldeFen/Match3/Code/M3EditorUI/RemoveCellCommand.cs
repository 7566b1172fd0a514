/*
 * Editor command that removes one board cell through the editor utilities, and undoes this by
 * toggling the same cell back. Both directions then mark a change and refresh the core's cells.
 */
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code.M3EditorUI
{
    public class RemoveCellCommand : M3Command
    {
        private readonly CellController _currentCell;
        private readonly RectPoint _currentPoint;

        public RemoveCellCommand(CellController currentCell, RectPoint currentPoint)
        {
            _currentCell = currentCell;
            _currentPoint = currentPoint;
        }

        public override void Execute()
        {
            utils.RemoveCell(_currentCell, _currentPoint);
            utils.OnChange();
            utils.Core.UpdateCells();
        }

        public override void Undo()
        {
            // Undo relies on ToggleCell switching the removed cell back on, and it does not
            // restore any saved state.
            utils.ToggleCell(_currentCell, _currentPoint);
            utils.OnChange();
            utils.Core.UpdateCells();
        }

        public override void Redo()
        {
            Execute();
        }
    }
}
