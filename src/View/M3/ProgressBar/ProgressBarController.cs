/*
 * Holds particle systems, assigned in the Unity inspector, for a progress bar.
 */
using Assets.MeldeFen.Common;
using UnityEngine;

namespace View.M3.ProgressBar
{
    public class ProgressBarController : MonoBehaviour {
        public ParticleSystem[] ps;
    }
}
