/*
 * A collectable cone token is added to the pop set whenever a neighbouring token pops. On its own
 * pop it plays the crack sound, shows wood debris, increments the Cones puzzle target for all
 * colors and refreshes the targets view. Its clamp range runs from the number of cones currently
 * on the board up to int.MaxValue.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Token;

namespace MeldeFen.Match3.Code.Token
{
    public class ConeToken : AbstractToken, ICollectableMechanic, IClampedCollectable
    {
        protected override void OnNeighbourPop(AbstractToken token, HashSet<AbstractToken> set)
        {
            set.Add(this);
        }

        protected override void OnPop()
        {
            Core.SoundController.Play(AbstractMechanicNode<ConeMechanicNode>.Instance.CrackSound);
            ShowDebrisTween(AbstractMechanicNode<ConeMechanicNode>.Instance.WoodDebris);
            Core.PuzzleValues.IncTarget(PuzzleTargetType.Cones, TokenColor.All);
            Core.UpdateTargetsView();
        }

        public override void Init(M3Core m3CoreArg)
        {
            base.Init(m3CoreArg);
            // The frequency setting is applied only after base initialisation has set the core.
            InitWithFrequencySetting();
        }

        public PuzzleTargetType PuzzleTargetType
        {
            get { return PuzzleTargetType.Cones; }
        }

        public int[] GetClampRange()
        {
            return new[] {Core.tokens.Values.OfType<ConeToken>().Count(), int.MaxValue};
        }
    }
}
