/*
 * A nut variant that, unlike the base, reacts to input. It takes its nut views, flying nut and
 * crack sound from CocosNutMechanicNode and counts toward the Coconuts target. Debris and the
 * final crack sound still come from NutMechanicNode.
 */
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Token
{
    public class CocosNutToken : AbstractNutToken
    {
        public override bool IsInteractive
        {
            get { return true; }
        }

        protected override Transform[] Nuts
        {
            get { return CocosNutMechanicNode.Instance.Nuts; }
        }

        protected override Transform Nut
        {
            get { return CocosNutMechanicNode.Instance.Nut; }
        }

        protected override AudioClip NutCrackSound
        {
            get { return CocosNutMechanicNode.Instance.NutCrackSound; }
        }

        /// <summary>
        /// OnShiftPlus stops at 2, so CocosNutMechanicNode.Nuts needs entries for indices 0 to 2.
        /// </summary>
        protected override int Max
        {
            get { return 2; }
        }

        public override PuzzleTargetType PuzzleTargetType
        {
            get { return PuzzleTargetType.Coconuts; }
        }
    }
}
