/*
 * An area bomb that, at level L, hits its own cell plus the neighbourhood
 * LineConverterToken.GetPoints gives for L, up to level 5. Its null InvertedTokenName makes every
 * other bomb's CanRotate reject it.
 */
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Control;
using MeldeFen.TK2DEasyBinding.MonoView;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code.Mechanic.Token.LineBomb
{
    public class AreaLineBombToken : AbstractLineBombToken
    {
        private const string InvertedName = null;
        /// <summary>
        /// Here these only feed the direction overlap in CanRotate; victims come from GetPoints.
        /// </summary>
        private static readonly PointList<RectPoint> Directions = RectPoint.DiagonalDirections;

        /// <summary>
        /// Caps Level at 5, which means 20 cells around the bomb plus its own.
        /// </summary>
        private int _maxLevel = 5;
        protected override System.Collections.Generic.IEnumerable<RectPoint> LineBombDirections
        { get { return Directions; } }

        public override string InvertedTokenName
        {
            get { return InvertedName; }
        }

        protected override int MaxLevel
        {
            get { return _maxLevel; }
        }

        public override OrderedSet<RectPoint> SelectVictims()
        {
            OrderedSet<RectPoint> res = new OrderedSet<RectPoint> { Point };
            // Example: at level 2 the set is the bomb's own cell followed by its 8 neighbours.
            res.AddRange(LineConverterToken.GetPoints(Point, Level));
            
            return res;
        }

        protected override void UpdateSpriteColor()
        {
            string spriteBaseName = LineControl.Instance.GetSpriteNameByColor(_color);
            Symbol.SetSprite(spriteBaseName + "_Area");
            sprite.SetSprite(spriteBaseName + "_BG");
        }
    }
}
