/*
 * Exposes the collectable mechanic an object holds through a read-only property.
 */
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Mechanic.Token.Collectable
{
    public interface IColleclableHolder
    {
        ICollectableMechanic Collectable { get; }
    }
}
