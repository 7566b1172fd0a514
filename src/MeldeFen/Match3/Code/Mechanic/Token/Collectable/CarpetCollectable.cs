/*
 * Supplies a carpet collectable by creating a new CarpetCellIntMechanic with a null cell on every
 * read.
 */
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Token.Collectable
{
    public class CarpetCollectable : MonoBehaviour, IColleclableHolder
    {
        public MeldeFen.Match3.Code.Token.ICollectableMechanic Collectable
        {
            get { return new IntMechanic.CarpetCellIntMechanic(null); }
        }
    }
}
