/*
 * Fixed, non-interactive token that the current pop cannot remove, with no target or collectable
 * behaviour.
 */
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;

namespace MeldeFen.Match3.Code.Mechanic.Token
{
    public class DogToken : AbstractToken
    {
        public override bool CanBeRemovedByThisPop => false;

        public override bool IsInteractive => false;

        public override bool IsFixed => true;
    }
}
