/*
 * Holds the fixator prefabs, the chain debris prefab preloaded 40 times, and the chain hit sound.
 */
using UnityEngine;
using MeldeFen.Match3.Code.Pool;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class FixatorMechanicNode : MechanicNode<FixatorMechanicNode>
    {
        [PoolIt]
        public Transform[] Fixators;
        [PoolIt(Preload = 40)]
        public Transform ChainDebris;

        public AudioClip ChainHit;
    }
}
