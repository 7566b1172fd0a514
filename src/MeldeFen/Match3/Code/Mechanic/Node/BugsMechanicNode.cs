/*
 * Holds the bug token and bug transform prefabs, both marked PoolIt, and a sound clip for lid
 * removal.
 */
using UnityEngine;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class BugsMechanicNode : MechanicNode<BugsMechanicNode>
    {
        [PoolIt]
        public AbstractToken Token;
        [PoolIt]
        public Transform Bug;
        public AudioClip LidRemovalSound;
    }
}
