/*
 * Holds the ice mechanic's assets: PoolIt ice transforms, debris ice with a Preload of 30, and a
 * glass-hit sound clip.
 */
using MeldeFen.Match3.Code.Pool;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class IceMechanicNode : MechanicNode<IceMechanicNode>
    {
        [PoolIt] public Transform[] Ices;
        [PoolIt(Preload = 30)] public Transform DebrisIce;
        public AudioClip GlassHit;
    }
}
