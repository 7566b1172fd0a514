using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    /// <summary>
    /// Holds the butterfly's balloons picture and its token.
    /// </summary>
    public class ButterflyMechanicNode : MechanicNode<ButterflyMechanicNode>
    {
        public GameObject Ballons;
        [PoolIt]
        public ButterflyToken Token;
    }
}
