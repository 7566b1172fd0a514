/*
 * Unlimited-lives product worth 30 minutes, applied by DLSUnlimitedLives.Aquire.
 */
namespace View.M3.DLS {
    public class DLSLives30Min : DLSUnlimitedLives {

        private const int _minutes = 30;

        public override int Minutes {
            get { return _minutes; }
        }
    }
}
