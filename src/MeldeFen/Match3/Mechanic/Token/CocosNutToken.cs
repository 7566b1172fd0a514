/*
 * Coconut variant of the nut token. It is interactive, has Max 2 (levels 0..2, ValuesLimit 3),
 * counts toward the Coconuts target, and takes its prefabs and crack sound from
 * CocosNutMechanicNode instead of NutMechanicNode.
 */
#region using

using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Token;
using UnityEngine;

#endregion

namespace MeldeFen.Match3.Mechanic.Token
{
    public class CocosNutToken : AbstractNutToken
    {
        public override bool IsInteractive { get { return true; } }

        protected override Transform[] Nuts { get { return MechanicNode<CocosNutMechanicNode>.Instance.Nuts; } }
        protected override Transform Nut { get { return MechanicNode<CocosNutMechanicNode>.Instance.Nut; } }
        protected override AudioClip NutCrackSound { get { return MechanicNode<CocosNutMechanicNode>.Instance.NutCrackSound; } }
        protected override int Max { get { return 2; } }

        public override PuzzleTargetType PuzzleTargetType{
            get { return PuzzleTargetType.Coconuts; }
        }
    }
}
