/*
 * A colourless bomb that runs at level 99, where GetPoints adds every cell of the board, so it
 * hits the whole grid. Color always reads All and ignores writes.
 */
using MeldeFen.Match3.Code.Control;
using MeldeFen.TK2DEasyBinding.MonoView;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using Assets.MeldeFen.Match3;
using Gamelogic.Grids;
using System.Collections.Generic;

namespace MeldeFen.Match3.Code.Mechanic.Token.LineBomb
{
    public class BigBombToken : AbstractLineBombToken
    {
        private const string InvertedName = null;
        private static readonly PointList<RectPoint> Directions = RectPoint.DiagonalDirections;

        private int _maxLevel = 99;

        public override TokenColor Color
        {
            get { return TokenColor.All; }
            // Writes are discarded, so loading or recolouring leaves the bomb colourless.
            set { }
        }

        public override void Init(M3Core _m3Core)
        {
            base.Init(_m3Core);
            // Init and InitColor both raise Level to 99. The inherited Clear drops it to 1, so a
            // cleared bomb hits only its cell and four neighbours until one of these runs again.
            Level = MaxLevel;
        }

        public override void InitColor(TokenColor? tokenColor)
        {
            Level = MaxLevel;
        }

        /// <summary>
        /// Diagonals matter only when this bomb calls CanRotate, for example against a diagonal
        /// bomb; other bombs reject it because its inverted name is null.
        /// </summary>
        protected override IEnumerable<RectPoint> LineBombDirections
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
            res.AddRange(LineConverterToken.GetPoints(Point, Level));

            return res;
        }
    }
}
