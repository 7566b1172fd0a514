/*
 * Editor command that loads new args into one board cell, keeping a snapshot of the cell's earlier
 * JSON so it can be put back. After each change it refreshes the cell's targets, the editor change
 * state and the core's cells.
 */
using Assets.Scripts.Json;
using Gamelogic.Extensions;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code.M3EditorUI
{
    public class InsertCellCommand : M3Command
    {
        private readonly RectPoint _currentPoint;
        private NewJsonCell _cellJson;
        private NewJsonCell _prevCellJson;

        public InsertCellCommand(RectPoint currentPoint, NewJsonCell cellJson)
        {
            _currentPoint = currentPoint;
            _cellJson = cellJson;
        }

        public override void Execute()
        {
            var cell = utils.Core.Cells[_currentPoint];
            // The snapshot is taken on every Execute, so a Redo takes a fresh snapshot before
            // loading the args again.
            _prevCellJson = cell.ToJson();
            cell.LoadArgs(_cellJson.args);
            cell.UpdateTargetOnToggle();
            utils.OnChange();
            Singleton<M3Core>.Instance.UpdateCells();
        }

        public override void Undo()
        {
            var cell = utils.Core.Cells[_currentPoint];
            // With no snapshot, the cell is cleared instead of being restored from args.
            if (_prevCellJson == null)
                cell.Clear();
            else
                cell.LoadArgs(_prevCellJson.args);
            cell.UpdateTargetOnToggle();
            utils.OnChange();
            Singleton<M3Core>.Instance.UpdateCells();
        }

        public override void Redo()
        {
            Execute();
        }
    }
}
