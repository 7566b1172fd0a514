/*
 * Holds the marker prefab shown on a hollow cell, tagged with PoolIt for pooling.
 */
using MeldeFen.Match3.Code.Pool;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class HollowCellMechanicNode : MechanicNode<HollowCellMechanicNode>
    {
        // значек пустой ячейки
        [PoolIt]
        public Transform HollowMark;
    }
}
