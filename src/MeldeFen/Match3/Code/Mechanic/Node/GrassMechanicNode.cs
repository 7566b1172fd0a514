/*
 * Mechanic node holding a transform array and a grass token, both marked PoolIt, the array with
 * Preload 20.
 */
using MeldeFen.Match3.Code.Mechanic.Token;
using MeldeFen.Match3.Code.Pool;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class GrassMechanicNode : MechanicNode<GrassMechanicNode>
    {
        [PoolIt(Preload = 20)]
        public Transform[] Snows;

        [PoolIt]
        public Code.Token.AbstractToken GrassToken;
    }
}
