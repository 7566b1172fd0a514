/*
 * Called when a neighbour pops, receiving a token set and a collateral bombs list.
 */
using System.Collections.Generic;

namespace MeldeFen.Match3.Code.Token
{
    public interface INeighbourPopBehaviour
    {
        void OnNeighbourPop(HashSet<AbstractToken> set,
            List<AbstractToken> collateralBombs);
    }
}
