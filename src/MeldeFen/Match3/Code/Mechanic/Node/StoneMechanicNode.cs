/*
 * Holds the stone mechanic's assets: a PoolIt token, rock debris with a Preload of 30, and a stone
 * crack sound clip.
 */
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class StoneMechanicNode : MechanicNode<StoneMechanicNode>
    {
        [PoolIt] public AbstractToken Token;
        [PoolIt(Preload = 30)] public Transform RockDebris;
        public AudioClip StoneCrack;
    }
}
