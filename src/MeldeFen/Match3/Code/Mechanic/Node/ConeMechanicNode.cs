/*
 * Holds the cone token prefab, the wood debris prefab preloaded 70 times, and the crack sound.
 */
using UnityEngine;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class ConeMechanicNode : MechanicNode<ConeMechanicNode>
    {
        [PoolIt]
        public AbstractToken Token;
        [PoolIt(Preload = 70)]
        public Transform WoodDebris;

        public AudioClip CrackSound;
    }
}
