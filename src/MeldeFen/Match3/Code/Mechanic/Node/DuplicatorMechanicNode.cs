/*
 * Holds the duplicator token prefab, marked PoolIt, and the sound clip for the duplicator.
 */
using UnityEngine;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class DuplicatorMechanicNode : MechanicNode<DuplicatorMechanicNode>
    {
        [PoolIt]
        public AbstractToken Token;

        public AudioClip DuplicatorSound;
    }
}
