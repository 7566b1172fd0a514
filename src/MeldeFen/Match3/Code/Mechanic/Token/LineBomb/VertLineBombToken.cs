/*
 * A line bomb that reaches Level cells north and south, shown with the vertical symbol; at level 3
 * it covers its cell plus three above and three below.
 */
using MeldeFen.Match3.Code.Control;
using Assets.MeldeFen.Match3;
using MeldeFen.TK2DEasyBinding.MonoView;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code.Mechanic.Token.LineBomb
{
    public class VertLineBombToken : BaseLineBombToken
    {
        private const string InvertedName = "HorLineBombToken";
        /// <summary>
        /// These share no direction with the horizontal bomb, so CanRotate between the two is
        /// false, even though each names the other.
        /// </summary>
        private static readonly RectPoint[] Directions = new[] {RectPoint.North, RectPoint.South};

        protected override System.Collections.Generic.IEnumerable<RectPoint> LineBombDirections
        { get { return Directions; } }

        public override string InvertedTokenName
        {
            get { return InvertedName; }
        }

        protected override void UpdateSpriteColor()
        {
            string spriteBaseName = LineControl.Instance.GetSpriteNameByColor(_color);
            Symbol.SetSprite(spriteBaseName + "_Vertical");
            sprite.SetSprite(spriteBaseName + "_BG");
        }
    }
}
