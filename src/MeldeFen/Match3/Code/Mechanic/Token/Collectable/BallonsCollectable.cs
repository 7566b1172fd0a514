/*
 * Reports the butterfly mechanic node's token as its collectable, read from that singleton on
 * every access.
 */
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Token.Collectable
{
    public class BallonsCollectable : MonoBehaviour, IColleclableHolder
    {
        public ICollectableMechanic Collectable
        {
            get { return ButterflyMechanicNode.Instance.Token; }
        }
    }
}
