using System;
using Assets.MeldeFen.Common.Utils;
using Assets.Scripts.View;
using Assets.Scripts.View.Attribute;
using Gamelogic.Extensions;
using Tree;

namespace View.PauseViewBahaviour
{
    /// <summary>
    /// The pause menu over a match-3 level: Levels leaves for the tree, Restart plays the level
    /// again from its start view.
    /// </summary>
    public class M3PauseViewBehaviour : SimpleSingleton<M3PauseViewBehaviour>, IPauseViewBehaviour
    {
        public event Action M3RestartEvent;

        public void OpenLevelsView()
        {
            Views.Get<PauseViewHandler>().CloseNoAnimation();
            TreeView.LoadScene("TreeScene");
        }

        public void Restart()
        {
            Views.Get<PauseViewHandler>().CloseNoAnimation();
            Singleton<M3Core>.Instance.Clear();
            if (M3RestartEvent != null) M3RestartEvent();
            Views.Get<M3StartViewHandler>().Open();
        }
    }
}
