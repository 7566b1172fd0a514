/*
 * Hooks for a board shuffle that cover its start, moving a free token, and completion.
 */
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Shuffle
{
    public interface IShuffleController
    {
        void OnShuffleStart();
        void MoveToken(AbstractToken freeToken);
        void OnShuffleComplete();
    }
}
