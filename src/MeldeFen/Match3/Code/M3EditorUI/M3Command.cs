/*
 * Base class for undoable editor commands. Each command reaches the board through utils, which
 * reads EditorUtils from the M3Core singleton on each access.
 */
using Gamelogic.Extensions;

namespace MeldeFen.Match3.Code.M3EditorUI
{
    public abstract class M3Command
    {
        protected M3Command()
        {
        }

        /// <summary>
        /// Read on every access, so a command always uses the current core's editor utilities.
        /// </summary>
        public M3EditorUtils utils => Singleton<M3Core>.Instance.EditorUtils;
        public abstract void Execute();

        public abstract void Undo();

        public abstract void Redo();
    }
}
