/*
 * A fixed, non-interactive board token with two views, top and upside-down, whose active
 * GameObject is its only state. A neighbour pop always adds it to the pop set, but it is never
 * removed by a pop. Popping it while the top view shows flips it upside down, shows debris, plays
 * a crack sound and calls AmanitaMechanicNode.OnMoveCompleted. The view is saved and loaded as
 * Level (2 for top, 1 for upside-down), and Clear resets it to top.
 */
using System.Collections.Generic;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;
using Gamelogic.Extensions;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Token
{
    public class AmanitaToken : AbstractToken
    {
        public GameObject top;
        public GameObject upsideDown;

        public override bool IsFixed
        {
            get { return true; }
        }

        public override bool IsInteractive
        {
            get { return false; }
        }

        protected override void OnNeighbourPop(AbstractToken token, HashSet<AbstractToken> set)
        {
            set.Add(this);
        }

        public override bool CanBeRemovedByThisPop
        {
            get { return false; }
        }

        /// <summary>
        /// Only the first pop has an effect. After it IsTop is false, so later pops change nothing,
        /// and the token stays on the board because CanBeRemovedByThisPop is always false.
        /// </summary>
        protected override void OnPop()
        {
            if (IsTop)
            {
                SetView(false);
                ShowDebrisTween(AmanitaMechanicNode.Instance.Debris);
                Core.SoundController.Play(NutMechanicNode.Instance.NutCrackSound, 1);
                AmanitaMechanicNode.OnMoveCompleted(string.Empty);
            }
        }

        private void SetView(bool isTop)
        {
            top.SetActive(isTop);
            upsideDown.SetActive(!isTop);
        }

        public override void OnShiftPlus()
        {
            if (!IsTop)
            {
                SetView(true);
            }
        }

        public override void OnShiftMinus()
        {
            if (IsTop)
            {
                SetView(false);
            }
        }

        protected override void LoadArgsImpl(JsonArgs args)
        {
            if (args != null)
            {
                // A missing Level key keeps the current view; any value other than 2, such as 1 or
                // 3, loads as upside-down.
                if (args.ints.ContainsKey("Level"))
                    SetView(args.ints["Level"] == 2);
            }
        }

        public override JsonArgs GetArgs()
        {
            var args = base.GetArgs();
            args.ints.Add("Level", IsTop ? 2 : 1);
            return args;
        }

        private bool IsTop
        {
            get { return top.activeSelf; }
        }

        public override void Clear()
        {
            base.Clear();
            SetView(true);
        }
    }
}
