/*
 * Editor command that clears all mechanics from one cell, keeping the cell's JSON so Undo can load
 * its args back.
 */
using Assets.Scripts.Json;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code.M3EditorUI
{
    public class RemoveCellMechanicsCommand : M3Command
    {
        private readonly CellController _currentCell;
        private readonly RectPoint _currentPoint;
        private NewJsonCell _prevJson;

        public RemoveCellMechanicsCommand(CellController currentCell, RectPoint currentPoint)
        {
            _currentCell = currentCell;
            _currentPoint = currentPoint;
        }

        public override void Execute()
        {
            // The snapshot is taken before the full clear. Undo reads it, so Execute must run
            // before Undo.
            _prevJson = _currentCell.ToJson();
            _currentCell.Clear(full: true);
            utils.OnChange();
        }

        public override void Undo()
        {
            // Loads the old args onto the existing cell object, without clearing it first.
            _currentCell.LoadArgs(_prevJson.args);
            utils.OnChange();
        }

        public override void Redo()
        {
            Execute();
        }
    }
}
