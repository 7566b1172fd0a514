/*
 * Holds the egg token prefab and the egg exit transform, both marked PoolIt.
 */
using UnityEngine;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class EggMechanicNode : MechanicNode<EggMechanicNode>
    {
        [PoolIt]
        public AbstractToken Token;
        [PoolIt]
        public Transform EggExit;
    }
}
