using MeldeFen.Match3.Code.Mechanic.Behaviour;
using MeldeFen.Match3.Code.Mechanic.Borders;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Mechanic.IntMechanic
{
    /// <summary>
    /// Water on a cell, outlined with its neighbours' water and marked with an arrow. A lily pad
    /// on it closes by levels as the glass block above it is hit.
    /// </summary>
    public class ArrowCellIntMechanic : AbstractCellIntMechanic
    {
        private readonly WaterBordersHandler _bordersHandler;
        private int _closedLevelOnLilly;

        public ArrowCellIntMechanic(CellController cell) : base(cell)
        {
            _bordersHandler = new WaterBordersHandler(cell);
        }

        public override string MechanicKey
        {
            get { return "ArrowCell"; }
        }

        public int ClosedLevelOnLilly
        {
            get { return _closedLevelOnLilly; }
            set
            {
                _closedLevelOnLilly = value;
                var lilly = Cell.GetComponentInChildren<LillyController>();
                if (lilly != null) lilly.ClosedLevel = value;
            }
        }

        protected override void UpdateMechanicView()
        {
            AbstractToken.UpdateTokenPartView(Cell.parts, BoolValue, "arrowMark", Cell.transform,
                MechanicNode<WaterMechanicNode>.Instance.ArrowMark, AbstractToken.SimplyRemovePart);
            _bordersHandler.UpdateBorders();
        }

        /// <summary>
        /// Takes the lily pad's closed level after the pad changed it, and redraws.
        /// </summary>
        public void UpdateView()
        {
            var lilly = Cell.GetComponentInChildren<LillyController>();
            if (lilly != null) _closedLevelOnLilly = lilly.ClosedLevel;
            UpdateMechanicView();
        }
    }
}
