/*
 * Holds the snow mechanic's assets in two groups: border, right inner-corner and outer-corner
 * transform arrays preloaded at 50 and debris preloaded at 70, with a crack sound; then snow and
 * snow-bank arrays preloaded at 20, a token, and an item-in-snow transform.
 */
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    public class SnowMechanicNode : MechanicNode<SnowMechanicNode>
    {
        [PoolIt(Preload = 50)] public Transform[] SnowBorders;
        [PoolIt(Preload = 50)] public Transform[] SnowRightInCorners;
        [PoolIt(Preload = 50)] public Transform[] SnowOutCorners;
        [PoolIt(Preload = 70)] public Transform DebrisSnow;
        public AudioClip SnowCrack;

        [PoolIt(Preload = 20)] public Transform[] Snows;
        [PoolIt(Preload = 20)] public Transform[] SnowsBanks;
        [PoolIt] public AbstractToken Token;
        [PoolIt] public Transform ItemInSnow;
    }
}
