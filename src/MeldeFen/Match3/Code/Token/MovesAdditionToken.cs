/*
 * Models a piece that adds its Moves count to the level's move limit when popped, then flies to
 * the moves counter and returns to the pool. Any neighbour pop pulls it into the pop set. The
 * count shows as "+N" and is saved and loaded under "Moves". The shift handlers keep it between 1
 * and 99.
 */
using MeldeFen.Match3.Code.Component.View;
using MeldeFen.Match3.Code.Mechanic.Node;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using Assets.Scripts.Json;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using Assets.MeldeFen.Match3;

namespace MeldeFen.Match3.Code.Token
{
    public class MovesAdditionToken : AbstractToken
    {
        private const string MovesKey = "Moves";
        public tk2dTextMesh MovesText;
        /// <summary>
        /// Starts at 1, which Clear also restores; the setter keeps MovesText in step.
        /// </summary>
        private int _moves = 1;

        public override bool IsInteractive
        {
            get { return true; }
        }

        protected override void OnNeighbourPop(AbstractToken token, HashSet<AbstractToken> set)
        {
            // Joins every neighbour pop without conditions, unlike the jar, which checks IsFree,
            // or the simple behaviour, which skips moving tokens.
            set.Add(this);
        }

        public override void Fade(float target, float duration, float delay = 0)
        {
            base.Fade(target, duration, delay);
            // The text fades with the same target, duration and delay as the base fade, so the
            // number fades together with the rest of the token.
            MovesText.DOFade(target, duration).SetDelay(delay);
        }

        public int Moves 
        {
            get { return _moves; }
            set 
            {
                _moves = value;
                MovesText.text = "+" + _moves;
            }
        }
        
        protected override void OnPop()
        {
            Core.SoundController.Play(AbstractMechanicNode<MovesAdditionMechanicNode>.Instance.CrackSound);
            // Example: with 20 maximum steps, popping a +3 token raises the limit to 23, and
            // UpdateStepsView shows it.
            Core.maxSteps += Moves;
            Core.UpdateStepsView();
        }

        protected override void LoadArgsImpl(JsonArgs args)
        {
            if (args == null || args.ints.IsEmpty())
            {
                return;
            }

            // Non-empty ints are expected to hold "Moves"; the loaded value is used as given,
            // without the 1 to 99 clamp.
            Moves = args.ints[MovesKey];
        }

        public override JsonArgs GetArgs()
        {
            JsonArgs args = base.GetArgs();
            args.ints.Add(MovesKey, _moves);
            return args;
        }

        public override void OnShiftPlus()
        {
            // Clamped to between 1 and 99, as decreasing is.
            Moves = Mathf.Clamp(Moves + 1, 1, 99);
        }

        public override void OnShiftMinus()
        {
            Moves = Mathf.Clamp(Moves - 1, 1, 99);
        }

        public override void Clear()
        {
            base.Clear();
            Moves = 1;
        }

        protected override void PlayPopTween(bool isCreatesBomb, Transform tr, float baseDuration, PuzzleTargetInst collectableTarget)
        {
            // The token leaves the model before its 1.5 flight to the steps counter, and its
            // transform is despawned to the pool when the path completes.
            Core.RemoveTokenFromModel(Point);
            Core.SoundController.Play(AbstractMechanicNode<CellMechanicNode>.Instance.SavedBlackieSound, 1f);
            tr.DOSimpleBezierPath(Core.GetStepsTarget(), false, 1.5f).setOnComplete(() =>
            {
                Core.Pool.Despawn(tr);
            });
        }
    }
}
