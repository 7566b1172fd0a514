/*
 * Marks this component as a collectable mechanic that counts toward the Beetles puzzle target; it
 * has no other state or behaviour.
 */
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Mechanic.Token.Collectable
{
    public class BeetleCollectable : UnityEngine.MonoBehaviour, ICollectableMechanic
    {
        public PuzzleTargetType PuzzleTargetType
        {
            get { return PuzzleTargetType.Beetles; }
        }
    }
}
