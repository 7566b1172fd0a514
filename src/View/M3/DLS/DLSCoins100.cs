/*
 * Coin product that grants 100 coins through DLSCoins.Aquire.
 */
namespace View.M3.DLS {
    public class DLSCoins100 : DLSCoins {
        private int _amount = 100;

        protected override int Amount { get { return _amount; } }
    }
}
