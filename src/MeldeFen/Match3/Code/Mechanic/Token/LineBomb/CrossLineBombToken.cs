/*
 * A line bomb that reaches Level cells along the four main directions. It draws a cross symbol
 * over the colour's background sprite and names XLineBombToken as its inverted token.
 */
using System.Collections.Generic;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Control;
using MeldeFen.TK2DEasyBinding.MonoView;
using Gamelogic.Extensions;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code.Mechanic.Token.LineBomb
{
    public class CrossLineBombToken : BaseLineBombToken
    {
        /// <summary>
        /// CanRotate checks only that this name is non-empty. The cross bomb shares directions with
        /// the horizontal and vertical bombs, but none with the diagonal one.
        /// </summary>
        private const string InvertedName = "XLineBombToken";
        private static readonly PointList<RectPoint> Directions = RectPoint.MainDirections;

        protected override System.Collections.Generic.IEnumerable<RectPoint> LineBombDirections
        { get { return Directions; } }

        public override string InvertedTokenName
        {
            get { return InvertedName; }
        }

        protected override void UpdateSpriteColor()
        {
            string spriteBaseName = LineControl.Instance.GetSpriteNameByColor(_color);
            Symbol.SetSprite(spriteBaseName + "_Cross");
            sprite.SetSprite(spriteBaseName + "_BG");
        }

    }
}
