/*
 * Booster product that adds one "Bombs" through DLSBooster.Aquire.
 */
namespace View.M3 {
    public class DLSBombs : DLS.DLSBooster {
        private const string BoosterKey = "Bombs";

        protected override string Key { get { return BoosterKey; } }
    }
}
