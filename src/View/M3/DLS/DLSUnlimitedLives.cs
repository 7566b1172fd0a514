/*
 * Extends unlimited lives by Minutes plus one, added to the current end date while lives are still
 * running and counted from now otherwise. For example, 30 minutes with 10 left moves the end 31
 * minutes later.
 */
using System;
using MeldeFen.TK2DEasyBinding.MonoView;
using State;

namespace View.M3.DLS {
    public abstract class DLSUnlimitedLives : DLSProduct {

        public abstract int Minutes { get; }

        public override void Aquire() {
            var stateHolder = StateHolder.Instance;
            var save = stateHolder.Save;
            var leftMinutes = Minutes + 1; //Simulating online time
            save.unlimitedLivesTillDate = save.UnlimitedLivesSecondsLeft() > 0
                ? save.unlimitedLivesTillDate.AddMinutes(leftMinutes)
                : DateTime.UtcNow.AddMinutes(leftMinutes);
            stateHolder.SaveGame();
        }
    }
}
