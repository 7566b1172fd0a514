/*
 * Hint product that grants two hints through DLSHints.Aquire.
 */
namespace View.M3.DLS {
    public class DLSHints2 : DLSHints {
        private int _amount = 2;

        protected override int Amount { get { return _amount; } }
    }
}
