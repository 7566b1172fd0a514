/*
 * Booster product that adds one "Rainbow" through DLSBooster.Aquire.
 */
namespace View.M3.DLS {
    public class DLSRainbow : DLSBooster {

        private const string BoosterKey = "Rainbow";

        protected override string Key {
            get { return BoosterKey; }
        }
    }
}
