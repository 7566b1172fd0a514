/*
 * A line bomb that reaches Level cells along the four diagonals, shown with the diagonal symbol;
 * at level 1 it hits its own cell and the four corner neighbours.
 */
using System.Collections.Generic;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Control;
using MeldeFen.TK2DEasyBinding.MonoView;
using Gamelogic.Extensions;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code.Mechanic.Token.LineBomb
{
    public class XLineBombToken : BaseLineBombToken
    {
        private const string InvertedName = "CrossLineBombToken";
        /// <summary>
        /// These are the same directions the area and big bombs use, so those bombs pass CanRotate
        /// against this one, while this one rejects them for their null inverted names.
        /// </summary>
        private static readonly PointList<RectPoint> Directions = RectPoint.DiagonalDirections;

        protected override System.Collections.Generic.IEnumerable<RectPoint> LineBombDirections
        { get { return Directions; } }

        public override string InvertedTokenName
        {
            get { return InvertedName; }
        }

        protected override void UpdateSpriteColor()
        {
            string spriteBaseName = LineControl.Instance.GetSpriteNameByColor(_color);
            Symbol.SetSprite(spriteBaseName + "_Diagonal");
            sprite.SetSprite(spriteBaseName + "_BG");
        }

    }
}
