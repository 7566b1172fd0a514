/*
 * Booster product that adds one "RainbowBomb", a separate key from the "Rainbow" and "Bombs" that
 * DLSRainbowBombs adds.
 */
using UnityEngine;

namespace View.M3 {
    public class DLSRainbowBomb : DLS.DLSBooster {
        private const string BoosterKey = "RainbowBomb";

        protected override string Key { get { return BoosterKey; } }
    }
}
