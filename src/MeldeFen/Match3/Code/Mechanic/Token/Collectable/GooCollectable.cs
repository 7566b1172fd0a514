/*
 * Exposes the goo node's token as the collectable; the as cast yields null when that token is not
 * an ICollectableMechanic.
 */
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Mechanic.Token.Collectable
{
    public class GooCollectable : UnityEngine.MonoBehaviour, IColleclableHolder
    {
        public ICollectableMechanic Collectable
        {
            get { return GooMechanicNode.Instance.Token as ICollectableMechanic; }
        }
    }
}
