using System;
using System.Collections.Generic;
using Assets.MeldeFen.Match3;
using Assets.Scripts.View.Attribute;
using Assets.TK2DEasyBinding.Core;
using Audio;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using MeldeFen.Match3;
using State;
using UnityEngine;

namespace Assets.Scripts.View
{
    /// <summary>
    /// The game's match-3 UI: it passes what the board tells to the game's screens, as
    /// M3UIController does for the standalone player.
    /// </summary>
    public class BlackiesM3UIController : Singleton<BlackiesM3UIController>, IM3UIController
    {
        /// <summary>
        /// Goal texts by target type for the start view and the out-of-moves view; a type not
        /// named here reads "collect_n" or "collected_n".
        /// </summary>
        public static readonly Dictionary<PuzzleTargetType, string> StartTextTemplates = new Dictionary<PuzzleTargetType, string>();
        public static readonly Dictionary<PuzzleTargetType, string> OutOfMovesTextTemplates = new Dictionary<PuzzleTargetType, string>();

        public void SetLevelText(string puzzleName)
        {
        }

        public void SetRainbowValue(int currentRainbowValue, int maxRainbowValue)
        {
        }

        public void SetSteps(int currentStep, int maxSteps)
        {
            Views.Get<M3BoardViewHandler>().SetSteps(currentStep, maxSteps);
        }

        public void SetTargetText(List<PuzzleTargetInst> targets, global::MeldeFen.Match3.Code.Puzzle.PuzzleValues values)
        {
            Singleton<M3Core>.Instance.UITargets.UpdateItems(targets);
        }

        public void UpdateColorsText()
        {
        }

        public void UpdateColorBonusText()
        {
        }

        public void OnChange()
        {
        }

        public void OnBack()
        {
        }

        public void OnLoad()
        {
            Views.Get<M3BoardViewHandler>().OnPuzzleLoaded();
        }

        public void Clear()
        {
            Singleton<M3Core>.Instance.UITargets.Clear();
        }

        public void OnWin()
        {
            Views.Get<M3VictoryViewHandler>().Open();
        }

        public void OnOutOfMoves()
        {
            Views.Get<M3OutOfMovesViewHandler>().Open();
        }

        /// <summary>
        /// The pickaxe's cell choice is open: a tap on the board pops that cell.
        /// </summary>
        public bool IsPopViewOpen
        {
            get { return Views.Get<M3ChooseCellViewHandler>().IsVisible; }
        }

        public void OpenPopView()
        {
        }

        public void OnPopComplete()
        {
            Views.Get<M3ChooseCellViewHandler>().Close();
        }

        /// <summary>
        /// Takes one pickaxe from the save, then the board pops the cell.
        /// </summary>
        public void PopByPickaxe(RectPoint point, Action callback)
        {
            StateHolder.Instance.Save.pickaxes--;
            StateHolder.Instance.SaveGame();
            Views.Get<M3BoardViewHandler>().UpdatePickaxeCount();
            if (callback != null) callback();
        }

        public void OnPrepareToKillTwins()
        {
        }

        public void UpdateTimeView()
        {
        }

        public void UpdateMechanicsView()
        {
        }

        public void HideNextButton()
        {
        }

        public void PlayOneShot(AudioClip clip, float scale = 1f, float pitchChange = 0)
        {
            AudioManager.Instance.PlayOneShot(clip, scale);
        }

        public void ChangePitch(float pitchChange)
        {
        }

        public void ResetPitch()
        {
        }

        public void OnButterflyGone()
        {
            Views.Get<M3TryAgainViewHandler>().OpenWithBalloon();
        }

        public void OnBombsReady()
        {
        }

        public void OnBombsBlow()
        {
            Views.Get<M3TryAgainViewHandler>().OpenWithBombs();
        }

        public Transform GetRainbowUIItem()
        {
            return EasyBinding.Instance.Transform(() => M3BoardView.Rainbow);
        }

        public Transform GetStepsTarget()
        {
            return EasyBinding.Instance.Transform(() => M3BoardView.Steps);
        }
    }
}
