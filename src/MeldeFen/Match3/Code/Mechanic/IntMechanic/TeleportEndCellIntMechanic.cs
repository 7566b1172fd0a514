using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Mechanic.IntMechanic
{
    /// <summary>
    /// One end of a teleport. A token that would fall out of the entry comes out of the exit with
    /// the same number, and no new token is made at an exit.
    /// </summary>
    public class TeleportEndCellIntMechanic : TeleportCellIntMechanic
    {
        private readonly bool _isExit;

        public TeleportEndCellIntMechanic(CellController cell, bool isExit) : base(cell)
        {
            _isExit = isExit;
        }

        public override string MechanicKey
        {
            get { return _isExit ? "TeleportExit" : "TeleportEntry"; }
        }

        public override int ValuesLimit
        {
            get { return 2; }
        }

        protected override void UpdateMechanicView()
        {
            var node = MechanicNode<TeleportMechanicNode>.Instance;
            AbstractToken.UpdateTokenPartView(Cell.parts, BoolValue, _isExit ? "teleportExitMark" : "teleportEntryMark", Cell.transform,
                _isExit ? node.ExitMark : node.EntryMark, AbstractToken.SimplyRemovePart, null, -0.2f);
        }
    }
}
