/*
 * Actions a pause view can trigger: opening the levels view or restarting.
 */
namespace View.PauseViewBahaviour
{
    public interface IPauseViewBehaviour
    {
        void OpenLevelsView();

        void Restart();
    }
}
