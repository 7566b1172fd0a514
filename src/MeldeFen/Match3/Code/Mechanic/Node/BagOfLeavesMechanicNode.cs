/*
 * Mechanic node type that carries one token reference marked with the PoolIt attribute.
 */
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class BagOfLeavesMechanicNode : MechanicNode<BagOfLeavesMechanicNode>
    {
        [PoolIt]
        public AbstractToken Token;
    }
}
