/*
 * Cell mechanic stored under the key "Carpet" and reported as a collectable for the Carpet puzzle
 * target. Its view is drawn by the shared cover routine, using the "cover" part key and the cover
 * prefabs pooled by CarpetMechanicNode. Editor shortcuts step the value within 0..1.
 */
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.IntMechanic
{
    public class CarpetCellIntMechanic : AbstractCellIntMechanic, ICollectableMechanic
    {
        public CarpetCellIntMechanic(CellController cell) : base(cell)
        {
        }

        public override string MechanicKey
        {
            get { return "Carpet"; }
        }

        public override int ValuesLimit
        {
            get { return 2; }
        }

        protected override void UpdateMechanicView()
        {
            CoverCellIntMechanic.UpdateCoverView(Cell, "cover", IntValue, MechanicNode<CarpetMechanicNode>.Instance.Covers, null);
        }

        public override void OnCtrlPlus()
        {
            // Clamping to 0..1 keeps the value inside the two states that ValuesLimit 2 allows, so
            // pressing plus at 1 leaves it at 1.
            IntValue = Mathf.Clamp(IntValue + 1, 0, 1);
        }

        public override void OnCtrlMinus()
        {
            IntValue = Mathf.Clamp(IntValue - 1, 0, 1);
        }

        public PuzzleTargetType PuzzleTargetType
        {
            get { return PuzzleTargetType.Carpet; }
        }
    }
}
