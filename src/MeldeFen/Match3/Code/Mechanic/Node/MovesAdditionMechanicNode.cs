/*
 * Holds the moves-addition mechanic's PoolIt token and its crack sound clip, which has no PoolIt
 * tag.
 */
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class MovesAdditionMechanicNode : MechanicNode<MovesAdditionMechanicNode>
    {
        [PoolIt] public AbstractToken Token;
        
        public AudioClip CrackSound;
    }
}
