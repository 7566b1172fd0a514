/*
 * Updates a target and reports whether the collectable number can change.
 */
namespace MeldeFen.Match3.Code.Token
{
    public interface ICanUpdateTarget
    {
        void UpdateTarget();
        bool CanChangeCollectableNumber { get; }
    }
}
