/*
 * Tests whether an object fits a puzzle target, and sets a target up on it.
 */
namespace MeldeFen.Match3.Code.Token
{
    public interface ICanFit
    {
        bool FitWith(Assets.MeldeFen.Match3.PuzzleTargetInst puzzleTarget);
        void SetUpTarget(Assets.MeldeFen.Match3.PuzzleTargetInst target);
    }
}
