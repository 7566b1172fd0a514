/*
 * Holds the rocket basket mechanic's single PoolIt token reference on a self-typed MechanicNode
 * base.
 */
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class RocketBasketMechanicNode : MechanicNode<RocketBasketMechanicNode>
    {
        [PoolIt] public AbstractToken Token;
    }
}
