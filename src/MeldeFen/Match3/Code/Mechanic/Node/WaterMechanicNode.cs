using UnityEngine;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    /// <summary>
    /// Holds the pooled pieces of water cells: their outline, the arrow mark and the glass block.
    /// </summary>
    public class WaterMechanicNode : MechanicNode<WaterMechanicNode>
    {
        [PoolIt]
        public Transform[] WaterBorders;
        [PoolIt]
        public Transform[] WaterRightInCorners;
        [PoolIt]
        public Transform[] WaterOutCorners;
        [PoolIt]
        public Transform ArrowMark;
        [PoolIt]
        public AbstractToken GlassBlockToken;
    }
}
