/*
 * Holds the smart rocket pack's PoolIt token and a PoolIt OneColoredRocket reference taken from
 * the colored rockets token namespace.
 */
using MeldeFen.Match3.Code.Mechanic.Token.ColoredRockets;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class SmartRocketPackMechanicNode : MechanicNode<SmartRocketPackMechanicNode>
    {
        [PoolIt] public AbstractToken Token;
        [PoolIt] public OneColoredRocket OneRocket;
    }
}
