/*
 * Holds the jam jar mechanic's single PoolIt token reference on a self-typed MechanicNode base.
 */
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class JamJarMechanicNode : MechanicNode<JamJarMechanicNode>
    {
        [PoolIt] public AbstractToken Token;
    }
}
