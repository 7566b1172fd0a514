/*
 * Grants one Rainbow and one Bombs booster; Key returns null because DLSBooster never reads it
 * when Keys is not empty.
 */
using System.Collections.Generic;

namespace View.M3.DLS {
    public class DLSRainbowBombs : DLSBooster {
        private readonly List<string> _keys = new List<string> { "Rainbow", "Bombs" };

        protected override string Key {
            get { return null; }
        }

        protected override List<string> Keys {
            get { return _keys; }
        }
    }
}
