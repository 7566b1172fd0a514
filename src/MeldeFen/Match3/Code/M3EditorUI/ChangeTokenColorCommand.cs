/*
 * Editor command that shifts the color of the token at one grid point by a signed step, and undoes
 * it with the opposite step.
 */
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code.M3EditorUI
{
    public class ChangeTokenColorCommand : M3Command
    {
        private readonly RectPoint _currentPoint;

        private readonly int _shift;

        public ChangeTokenColorCommand(RectPoint currentPoint, int shift)
        {
            _currentPoint = currentPoint;
            _shift = shift;
        }

        public override void Execute()
        {
            // The token is looked up again on each call, so Execute and Undo act on whatever token
            // the cell holds at that moment.
            utils.ChangeColor(utils.Core.Cells[_currentPoint].Token, _shift);
        }

        public override void Undo()
        {
            utils.ChangeColor(utils.Core.Cells[_currentPoint].Token, -_shift);
        }

        public override void Redo()
        {
            Execute();
        }
    }
}
