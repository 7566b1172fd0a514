using MeldeFen.Match3.Token;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code.Utils
{
    public static class M3Common
    {
        public static readonly RectPoint[] NeighbourDirections =
        {
            RectPoint.North, RectPoint.East, RectPoint.South, RectPoint.West
        };

        /// <summary>
        /// The colour that many steps further round Red, Green, Blue, Purple, Yellow, Orange.
        /// </summary>
        public static TokenColor ShiftColorBy(this TokenColor color, int shift)
        {
            const int count = TokenColor.Orange - TokenColor.Red + 1;
            var index = ((color - TokenColor.Red + shift) % count + count) % count;
            return TokenColor.Red + index;
        }
    }
}
