/*
 * Declares the match-3 HUD that the game logic talks to. It covers the level, steps, rainbow and
 * target texts, the win and out-of-moves states, and the pop view with pickaxe pops. It also
 * covers bomb and butterfly events and sound playback with pitch control, and GetRainbowUIItem and
 * GetStepsTarget return UI transforms.
 */
using MeldeFen.Match3.Code;
using Assets.MeldeFen.Match3;
using Gamelogic.Grids;
using System;
using System.Collections.Generic;

namespace MeldeFen.Match3 {
    public interface IM3UIController {
        void SetLevelText(string puzzleName);
        void SetRainbowValue(int currentRainbowValue, int maxRainbowValue);
        void SetSteps(int currentStep, int maxSteps);
        void SetTargetText(List<PuzzleTargetInst> targets, 
                MeldeFen.Match3.Code.Puzzle.PuzzleValues values);
        void UpdateColorsText();
        void UpdateColorBonusText();
        void OnChange();
        void OnBack();
        void OnLoad();
        void Clear();
        void OnWin();
        void OnOutOfMoves();
        bool IsPopViewOpen { get; }
        void OpenPopView();
        void OnPopComplete();
        void PopByPickaxe(RectPoint point, Action callback);
        void OnPrepareToKillTwins();
        void UpdateTimeView();
        void UpdateMechanicsView();
        void HideNextButton();
        /// <summary>
        /// scale defaults to 1 and pitchChange to 0, so PlayOneShot(clip) passes those values;
        /// ChangePitch and ResetPitch adjust pitch separately.
        /// </summary>
        void PlayOneShot(UnityEngine.AudioClip clip, float scale = 1f, float pitchChange = 0);
        void ChangePitch(float pitchChange);
        void ResetPitch();

        void OnButterflyGone();
        void OnBombsReady();
        void OnBombsBlow();
        UnityEngine.Transform GetRainbowUIItem();
        UnityEngine.Transform GetStepsTarget();
    }
}
