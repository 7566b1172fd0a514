using Assets.MeldeFen.Common.Utils;
using Fx;

namespace View.PauseViewBahaviour
{
    /// <summary>
    /// The pause menu over a hop-over level: Levels opens the level list, Restart loads the level
    /// again.
    /// </summary>
    public class HopOverPauseViewBehaviour : SimpleSingleton<HopOverPauseViewBehaviour>, IPauseViewBehaviour
    {
        public void OpenLevelsView()
        {
            Fader.Instance.LoadScene("HopoverLevelsScene");
        }

        public void Restart()
        {
            Fader.Instance.LoadScene("HopoverScene");
        }
    }
}
