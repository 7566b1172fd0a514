/*
 * Editor command that toggles one cell. Because it is a toggle, Execute and Undo make the same
 * call.
 */
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code.M3EditorUI
{
    public class ToggleCellCommand : M3Command
    {
        private readonly CellController _currentCell;
        private readonly RectPoint _currentPoint;

        public ToggleCellCommand(CellController currentCell, RectPoint currentPoint)
        {
            _currentCell = currentCell;
            _currentPoint = currentPoint;
        }

        public override void Execute()
        {
            utils.ToggleCell(_currentCell, _currentPoint);
        }

        public override void Undo()
        {
            // A second toggle reverses the first, so Undo repeats Execute.
            utils.ToggleCell(_currentCell, _currentPoint);
        }

        public override void Redo()
        {
            Execute();
        }
    }
}
