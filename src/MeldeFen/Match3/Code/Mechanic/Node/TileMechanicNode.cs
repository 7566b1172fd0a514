/*
 * Holds the tile mechanic's single PoolIt tile transform.
 */
using MeldeFen.Match3.Code.Pool;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class TileMechanicNode : MechanicNode<TileMechanicNode>
    {
        [PoolIt] public Transform Tile;
    }
}
