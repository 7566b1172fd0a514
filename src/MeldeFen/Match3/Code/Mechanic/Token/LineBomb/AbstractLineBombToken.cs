/*
 * Base for the line bombs: it marks them as bombs, shows rock debris on pop, and lets one bomb
 * test another for CanRotate.
 */
using MeldeFen.Match3.Code.Mechanic.Node;
using Gamelogic.Grids;
using System.Collections.Generic;
using System.Linq;

namespace MeldeFen.Match3.Code.Mechanic.Token.LineBomb
{
    public abstract class AbstractLineBombToken : AbstractLineBonus
    {
        protected abstract IEnumerable<RectPoint> LineBombDirections { get; }
        public abstract string InvertedTokenName { get; }

        public override bool IsBomb
        {
            get { return true; }
        }

        protected override void OnPop()
        {
            base.OnPop();
            ShowDebrisTween(AbstractMechanicNode<StoneMechanicNode>.Instance.RockDebris);
        }

        public bool CanRotate(AbstractLineBombToken nextBomb)
        {
            // True only if the other bomb names an inverted token and the two share a direction; a
            // horizontal bomb shares East with a cross bomb but nothing with a vertical one.
            return !string.IsNullOrEmpty(nextBomb.InvertedTokenName) && LineBombDirections.Intersect(nextBomb.LineBombDirections).Any();
        }
    }
}
