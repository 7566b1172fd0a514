using System;
using Assets.MeldeFen.Common.Utils;
using Assets.Scripts.View.Attribute;
using State;

namespace Assets.Scripts.View.VictoryViewBehaviour {
    /// <summary>
    /// The victory screen of a match-3 level: Next goes on to the next level.
    /// </summary>
    public class M3VictoryViewBehavior : SimpleSingleton<M3VictoryViewBehavior>, IVictoryViewBehavior {
        public event Action M3VictoryClickNextEvent;

        /// <summary>
        /// The next level is saved as the current one; past the last level the title's message
        /// that new levels come soon shows instead of its start view. With a listener, the
        /// listener opens the start view.
        /// </summary>
        public void OnClickNext() {
            StateHolder.Instance.Save.currentM3Puzzle++;
            StateHolder.Instance.SaveGame();
            if (TitleViewHandler.ShowComingSoon()) return;
            if (M3VictoryClickNextEvent != null) M3VictoryClickNextEvent();
            else Views.Get<M3StartViewHandler>().Open();
        }

        /// <summary>
        /// A plain level wins no crown.
        /// </summary>
        public void PlayCrownSound() {
        }

        /// <summary>
        /// The rating prompt belongs to the app store, which is not here.
        /// </summary>
        public void TryToShowRateUsPrompt() {
        }
    }
}
