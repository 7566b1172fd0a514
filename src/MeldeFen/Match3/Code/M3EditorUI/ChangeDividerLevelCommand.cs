/*
 * Editor command that changes the divider level between two grid points by a signed amount,
 * through the shared CellDividersMechanicNode instance.
 */
using MeldeFen.Match3.Code.Mechanic.Node;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code.M3EditorUI
{
    public class ChangeDividerLevelCommand : M3Command
    {
        private readonly int _delta;
        private readonly RectPoint _p1;
        private readonly RectPoint _p2;

        public ChangeDividerLevelCommand(RectPoint p1, RectPoint p2, int delta)
        {
            _p1 = p1;
            _p2 = p2;
            _delta = delta;
        }

        public override void Execute()
        {
            CellDividersMechanicNode.Instance.IncBorderBetween(_p1, _p2, _delta);
        }

        public override void Undo()
        {
            // Undo applies the negated delta to the same pair of points, so a change of +2 is
            // reversed by -2.
            CellDividersMechanicNode.Instance.IncBorderBetween(_p1, _p2, -_delta);
        }

        public override void Redo()
        {
            Execute();
        }
    }
}
