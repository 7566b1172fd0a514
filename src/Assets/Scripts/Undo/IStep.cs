using System;

namespace Assets.Scripts.Undo {
    /// <summary>
    /// Step stores an Action to undo
    /// </summary>
    public interface IStep {
        /// <summary>
        /// Undo takes no arguments, so each step must hold everything it needs.
        /// </summary>
        void Undo();
        void AddAction(Action action);
    }
}
