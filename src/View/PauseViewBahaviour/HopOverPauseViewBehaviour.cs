using Fx;

namespace View.PauseViewBahaviour
{
    /// <summary>
    /// The hop-over board's pause: Levels goes to the levels list, Restart builds the level again.
    /// </summary>
    public class HopOverPauseViewBehaviour : IPauseViewBehaviour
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
