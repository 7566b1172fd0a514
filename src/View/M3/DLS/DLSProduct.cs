/*
 * Base component whose Aquire each product overrides to apply its reward.
 */
using UnityEngine;

namespace View.M3.DLS {
    public abstract class DLSProduct : MonoBehaviour {

        public abstract void Aquire();
    }
}
