/*
 * Holds the teleport mechanic's entry and exit mark transforms, both tagged PoolIt with no Preload
 * count.
 */
using MeldeFen.Match3.Code.Pool;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class TeleportMechanicNode : MechanicNode<TeleportMechanicNode>
    {
        [PoolIt] public Transform ExitMark;
        [PoolIt] public Transform EntryMark;
    }
}
