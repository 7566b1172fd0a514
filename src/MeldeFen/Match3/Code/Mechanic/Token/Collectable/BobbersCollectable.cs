/*
 * Gives its holder WaterMechanicNode's GlassBlockToken as the collectable. The 'as' cast yields
 * null when that token doesn't implement ICollectableMechanic.
 */
using MeldeFen.Match3.Code.Mechanic.Node;
using Gamelogic.Extensions;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Token.Collectable
{
    public class BobbersCollectable : MonoBehaviour, IColleclableHolder
    {
        public MeldeFen.Match3.Code.Token.ICollectableMechanic Collectable
        {
            get { return WaterMechanicNode.Instance.GlassBlockToken as MeldeFen.Match3.Code.Token.ICollectableMechanic; }
        }
    }
}
