/*
 * Holds the tray mechanic's assets: a PoolIt token and a PoolIt tray bug transform.
 */
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class TrayMechanicNode : MechanicNode<TrayMechanicNode>
    {
        [PoolIt] public AbstractToken Token;

        [PoolIt] public Transform TrayBug;
    }
}
