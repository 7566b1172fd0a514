/*
 * Coin product that grants 50 coins through DLSCoins.Aquire.
 */
namespace View.M3.DLS {
    public class DLSCoins50 : DLSCoins {
        private int _amount = 50;

        protected override int Amount { get { return _amount; } }
    }
}
