/*
 * Builds a new CrateIntMechanic with a null argument on every read, so each caller gets a separate
 * instance.
 */
using MeldeFen.Match3.Code.Mechanic.IntMechanic;
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Mechanic.Token.Collectable
{
    public class CrateCollectable : UnityEngine.MonoBehaviour, IColleclableHolder
    {
        public ICollectableMechanic Collectable
        {
            get { return new CrateIntMechanic(null); }
        }
    }
}
