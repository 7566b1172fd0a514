/*
 * Fixed, non-interactive token that the current pop cannot remove, reported as the DogBone puzzle
 * target; target updates go through the editor utility, and its collectable count cannot change.
 */
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using Assets.MeldeFen.Match3;

namespace MeldeFen.Match3.Code.Mechanic.Token
{
    public class DogBoneToken : AbstractToken, ICanUpdateTarget, ICollectableMechanic
    {
        public override bool CanBeRemovedByThisPop => false;
        public override bool IsInteractive => false;
        public override bool IsFixed => true;

        public PuzzleTargetType PuzzleTargetType => PuzzleTargetType.DogBone;

        public void UpdateTarget()
        {
            M3EditorUtils.UpdateTarget(PuzzleTargetType, true, true, false);
        }

        public bool CanChangeCollectableNumber => false;
    }
}
