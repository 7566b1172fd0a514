/*
 * Holds the gun mechanic's assets: a PoolIt token, a PoolIt projectile with a Preload of 3, and a
 * gunshot sound clip.
 */
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class GunMechanicNode : MechanicNode<GunMechanicNode>
    {
        [PoolIt] public AbstractToken Token;
        [PoolIt(Preload = 3)] public Transform Projectile;
        public AudioClip GunShot;
    }
}
