/*
 * Base for hint products: Aquire passes Amount to the save's AddHints, then saves.
 */
using MeldeFen.TK2DEasyBinding.MonoView;

namespace View.M3.DLS {
    public abstract class DLSHints : DLSProduct {
        protected abstract int Amount { get; }

        public override void Aquire() {
            State.StateHolder.Instance.Save.AddHints(Amount);
            State.StateHolder.Instance.SaveGame();
        }
    }
}
