/*
 * Runs a fixed, non-interactive mushroom token that pops never remove. Any neighbour pop pulls it
 * into the pop set. Its first pop flips it from Top to UpsideDown, shows debris, plays the nut
 * crack sound and notifies the amanita node. Clear restores the Top state.
 */
using System.Collections.Generic;
using MeldeFen.Match3.Code.Mechanic.Node;
using UnityEngine;

namespace MeldeFen.Match3.Code.Token
{
    public class AmanitaToken : AbstractToken
    {
        public GameObject Top;
        public GameObject UpsideDown;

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

        protected override void OnPop()
        {
            // An active Top marks the unflipped state, so the flip and its effects happen once per
            // Clear; later pops do nothing.
            if (Top.activeSelf)
            {
                Top.SetActive(false);
                UpsideDown.SetActive(true);
                ShowDebrisTween(AmanitaMechanicNode.Instance.Debris);

                Core.SoundController.Play(NutMechanicNode.Instance.NutCrackSound);

                AmanitaMechanicNode.OnMoveCompleted(string.Empty);
            }
        }

        public override void Clear()
        {
            base.Clear();

            Top.SetActive(true);
            UpsideDown.SetActive(false);
        }
    }
}
