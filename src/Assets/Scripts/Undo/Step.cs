using System;
using System.Collections.Generic;

namespace Assets.Scripts.Undo {
    /// <summary>
    /// Undo record of one jump with all it caused: the slides (the jump itself first) and the
    /// actions that put back what the effects took away, in the order they happened.
    /// </summary>
    public class Step : IStep {
        private readonly List<Action<Action>> undos = new List<Action<Action>>();
        private readonly Action undone;

        public Step(Action undone) {
            this.undone = undone;
        }

        public void AddSlide(SlideStep slide) {
            undos.Add(slide.Undo);
        }

        public void AddAction(Action action) {
            undos.Add(callback => {
                action();
                callback();
            });
        }

        /// <summary>
        /// Takes back the slides and actions, the last first, each slide after the one before has
        /// ended, then calls back.
        /// </summary>
        public void Undo() {
            UndoFrom(undos.Count - 1);
        }

        private void UndoFrom(int index) {
            if (index < 0) {
                undone();
                return;
            }
            undos[index](() => UndoFrom(index - 1));
        }
    }
}
