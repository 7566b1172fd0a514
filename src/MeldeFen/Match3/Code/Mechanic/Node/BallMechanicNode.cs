/*
 * Holds the ball mechanic's token prefab, tagged with PoolIt for the pool.
 */
using MeldeFen.Match3.Code.Pool;
using UnityEngine;
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class BallMechanicNode : MechanicNode<BallMechanicNode>
    {
        [PoolIt]
        public AbstractToken Token;
    }
}
