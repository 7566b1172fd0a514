/*
 * Holds the treasure mechanic's assets: cover transforms preloaded at 100, PoolIt treasure
 * transforms, and a small idol GameObject with no PoolIt tag.
 */
using MeldeFen.Match3.Code.Pool;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class TreasureMechanicNode : MechanicNode<TreasureMechanicNode>
    {
        [PoolIt(Preload = 100)] public Transform[] Covers;
        [PoolIt] public Transform[] Treasures;
        public GameObject SmallIdol;
    }
}
