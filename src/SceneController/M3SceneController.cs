using Assets.Scripts.View;
using Assets.Scripts.View.Attribute;
using Gamelogic.Extensions;
using MeldeFen.Match3.Code;
using MeldeFen.Match3.Code.Control;
using State;
using UnityEngine;
using View.Challenge;
using View.M3;

namespace SceneController
{
    /// <summary>
    /// Starts the game's match-3 scene: the board wired as M3Launcher wires it, with the game's
    /// UI and goal list, the crown challenge when it is due or under way, then the start view of
    /// the save's level.
    /// </summary>
    public class M3SceneController : Singleton<M3SceneController>
    {
        public M3Core m3Core;
        public tk2dUIItem boardUIItem;
        public BlackiesM3UIController uiController;
        public M3SoundController soundController;

        void Start()
        {
            m3Core.Wire(null, boardUIItem, uiController, new InGameTargetWrappedItems(), soundController);
            m3Core.Control = new ClassicM3Control(m3Core);
            CrownChallenge.TryInit();
            var challenge = StateHolder.Instance.Save.CurrentChallenge;
            if (challenge != null) CrownChallenge.Instance.Load(challenge);
            Views.Get<M3StartViewHandler>().Open();
        }

        void Update()
        {

        }
    }
}
