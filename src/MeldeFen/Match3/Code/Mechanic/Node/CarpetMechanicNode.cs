/*
 * Singleton node that holds the pooled carpet cover prefabs (30 preloaded) and listens to static
 * cell events while enabled. A modified cell that has carpet refreshes the Carpet target. On a
 * pop, carpet spreads: if any popped token stands on carpet, every popped token's cell is
 * carpeted, and a smart rocket fired from a carpeted cell carpets the event's cell.
 */
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Pool;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Singleton;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class CarpetMechanicNode : MechanicNode<CarpetMechanicNode>
    {
        [PoolIt(Preload = 30)]
        public Transform[] Covers;
        
        private void OnEnable()
        {
            // The events are static, so the subscriptions are removed in OnDisable; otherwise a
            // disabled node would keep receiving events.
            CellController.OnPopEvent += OnPopEvent;
            CellController.CellModifiedEvent += OnCellModified;
        }

        private void OnDisable()
        {
            CellController.OnPopEvent -= OnPopEvent;
            CellController.CellModifiedEvent -= OnCellModified;
        }

        private void OnCellModified(CellController cell)
        {
            if( cell["Carpet"] > 0 )
                M3EditorUtils.UpdateTarget(PuzzleTargetType.Carpet, true, true);
        }

        static void OnPopEvent(CellController cellArg, M3Core.PopContext popContext)
        {
            bool popCarpet = false;
            var hostBomb = popContext.IsHostBomb();
            // A non-bomb pop always scans, while a bomb pop scans only if the bomb's own cell has
            // carpet; for example, a plain three-match with one token on carpet carpets all three
            // cells.
            if (!hostBomb || M3Core.Instance.Cells[popContext.host.Point]["Carpet"] > 0)
            {
                foreach (var token in popContext.tokens)
                {
                    if (M3Core.Instance.Cells[token.Point]["Carpet"] > 0)
                    {
                        popCarpet = true;
                        break;
                    }
                }
            }

            // This branch only sets carpet; it does not refresh the target or view unless
            // popCarpet is also set.
            if (popContext.bySmartRocket &&
                M3Core.Instance.Cells[popContext.smartRocket.Point]["Carpet"] > 0)
            {
                M3Core.Instance.Cells[cellArg.Point]["Carpet"] = 1;
            }
            if (popCarpet)
            {
                foreach (var token in popContext.tokens)
                {
                    M3Core.Instance.Cells[token.Point]["Carpet"] = 1;
                }
                
                M3EditorUtils.UpdateTarget(PuzzleTargetType.Carpet);
                M3Core.Instance.UpdateTargetsView();
            }
        }
    }
}
