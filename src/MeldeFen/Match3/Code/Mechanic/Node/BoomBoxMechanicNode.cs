/*
 * Same shape as the leaves node: a mechanic node with one PoolIt-marked token reference.
 */
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class BoomBoxMechanicNode : MechanicNode<BoomBoxMechanicNode>
    {
        [PoolIt]
        public AbstractToken Token;
    }
}
