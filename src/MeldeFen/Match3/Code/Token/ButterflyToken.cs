using System.Collections.Generic;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Token;
using DG.Tweening;

namespace MeldeFen.Match3.Code.Token
{
    /// <summary>
    /// Goal piece for the Butterfly goal. It has no colour, so it never matches; a pop next to it
    /// or a blast frees it, which counts one toward the goal.
    /// </summary>
    public class ButterflyToken : AbstractToken, ICollectableMechanic
    {
        public PuzzleTargetType PuzzleTargetType
        {
            get { return PuzzleTargetType.Butterfly; }
        }

        protected override void OnNeighbourPop(AbstractToken token, HashSet<AbstractToken> set)
        {
            // Neighbour pops free the butterfly only while no cover holds it.
            if (IsFree)
            {
                set.Add(this);
            }
        }

        protected override void OnPop()
        {
            Core.PuzzleValues.IncTarget(PuzzleTargetType, TokenColor.All);
            Core.UpdateTargetsView();
        }

        /// <summary>
        /// Swaps the two tokens in the board model at once and returns the tween that moves both
        /// to their new cells in one cell step. Nothing is locked or matched here.
        /// </summary>
        public static Tween SimplySwap(AbstractToken a, AbstractToken b)
        {
            var core = a.Core;
            core.SwapTokensInModel(a, b);
            var duration = core.simulationDurationPerCell;
            var seq = DOTween.Sequence();
            seq.Append(a.transform.DOLocalMove(core.map[a.Point], duration));
            seq.Join(b.transform.DOLocalMove(core.map[b.Point], duration));
            return seq;
        }
    }
}
