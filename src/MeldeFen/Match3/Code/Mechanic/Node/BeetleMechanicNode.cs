using MeldeFen.Match3.Code.Pool;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    /// <summary>
    /// Holds the beetle's picture.
    /// </summary>
    public class BeetleMechanicNode : MechanicNode<BeetleMechanicNode>
    {
        [PoolIt]
        public Transform Beetle;
    }
}
