/*
 * Mechanic that reports the puzzle target type it belongs to.
 */
using Assets.MeldeFen.Match3;

namespace MeldeFen.Match3.Code.Token
{
    public interface ICollectableMechanic
    {
        PuzzleTargetType PuzzleTargetType { get; }
    }
}
