/*
 * A line bomb that reaches Level cells east and west, shown with the horizontal symbol; at level 6
 * it covers 13 cells of its row.
 */
using MeldeFen.Match3.Code.Control;
using Assets.MeldeFen.Match3;
using MeldeFen.TK2DEasyBinding.MonoView;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code.Mechanic.Token.LineBomb
{
    public class HorLineBombToken : BaseLineBombToken
    {
        private const string InvertedName = "VertLineBombToken";
        /// <summary>
        /// These share East and West with the cross bomb's main directions, so CanRotate between
        /// the two passes.
        /// </summary>
        private static readonly RectPoint[] Directions = new[] {RectPoint.East, RectPoint.West};

        protected override System.Collections.Generic.IEnumerable<RectPoint> LineBombDirections
        { get { return Directions; } }

        public override string InvertedTokenName
        {
            get { return InvertedName; }
        }

        protected override void UpdateSpriteColor()
        {
            string spriteBaseName = LineControl.Instance.GetSpriteNameByColor(_color);
            Symbol.SetSprite(spriteBaseName + "_Horizontal");
            sprite.SetSprite(spriteBaseName + "_BG");
        }
    }
}
