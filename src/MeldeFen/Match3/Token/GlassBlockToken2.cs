/*
 * Fixed, non-interactive token that a pop cannot remove directly; every neighbouring pop adds it
 * to the set passed in. While the cell's ClosedLevelOnLilly is positive, its own pop lowers that
 * level by one and plays the nut crack sound. At zero the pop does nothing.
 */
using MeldeFen.Match3.Code.Mechanic.IntMechanic;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;
using System.Collections.Generic;
using UnityEngine;

namespace MeldeFen.Match3.Token
{
    public class GlassBlockToken2 : AbstractToken
    {
        public override bool IsFixed => true;
        public override bool IsInteractive => false;
        public override bool CanBeRemovedByThisPop => false;

        protected override void OnNeighbourPop(AbstractToken token, HashSet<AbstractToken> set)
        {
            set.Add(this);
        }

        protected override void OnPop()
        {
            CellController cell = Core.Cells[Point];
            ArrowCellIntMechanic mechanic = cell.GetMechanic<ArrowCellIntMechanic>();
            if (mechanic.ClosedLevelOnLilly > 0)
            {
                mechanic.ClosedLevelOnLilly--;
                Core.SoundController.Play(NutMechanicNode.Instance.NutCrackSound, 1f);
                return;
            }
        }
    }
}
