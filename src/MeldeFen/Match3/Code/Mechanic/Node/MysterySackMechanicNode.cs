/*
 * Holds the mystery sack mechanic's single PoolIt token reference on a self-typed MechanicNode
 * base.
 */
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class MysterySackMechanicNode : MechanicNode<MysterySackMechanicNode>
    {
        [PoolIt] public AbstractToken Token;
    }
}
