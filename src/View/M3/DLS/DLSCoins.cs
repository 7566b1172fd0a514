/*
 * Base for coin products: Aquire adds the subclass's Amount to the saved coins and saves.
 */
using MeldeFen.TK2DEasyBinding.MonoView;

namespace View.M3.DLS {
    public abstract class DLSCoins : DLSProduct {
        protected abstract int Amount { get; }

        public override void Aquire() {
            State.StateHolder.Instance.Save.coins += Amount;
            State.StateHolder.Instance.SaveGame();
        }
    }
}
