/*
 * Holds the nut mechanic's assets: a PoolIt token, wood debris preloaded at 30, a nut transform
 * array preloaded at 15, a single PoolIt nut transform, and two crack sound clips that carry no
 * PoolIt tag.
 */
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class NutMechanicNode : MechanicNode<NutMechanicNode>
    {
        [PoolIt] public AbstractToken Token;
        [PoolIt(Preload = 30)] public Transform WoodDebris;
        [PoolIt(Preload = 15)] public Transform[] Nuts;
        [PoolIt] public Transform Nut;
        public AudioClip NutCrackFullSound;
        public AudioClip NutCrackSound;
    }
}
