/*
 * Actions the victory view offers: going next, playing the crown sound and trying a rate-us
 * prompt.
 */
using UnityEngine;

namespace Assets.Scripts.View.VictoryViewBehaviour {
    public interface IVictoryViewBehavior {
        void OnClickNext();
        void PlayCrownSound();
        void TryToShowRateUsPrompt();
    }
}
