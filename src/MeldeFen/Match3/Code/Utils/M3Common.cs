using System.Linq;
using MeldeFen.Match3.Code.Mechanic.Token;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Code.Utils
{
    public static class M3Common
    {
        public static readonly RectPoint[] NeighbourDirections = CellController.BorderDirections;

        /// <summary>
        /// The colour that many steps further round the level's colours, in the order of
        /// AbstractColorToken.ColorList; a colour the level does not use goes round all six.
        /// </summary>
        public static TokenColor ShiftColorBy(this TokenColor color, int shift)
        {
            var colors = AbstractColorToken.ColorList.Take(Singleton<M3Core>.Instance.colors).ToList();
            if (!colors.Contains(color)) colors = AbstractColorToken.ColorList;
            var index = colors.IndexOf(color);
            if (index < 0) return color;
            return colors[((index + shift) % colors.Count + colors.Count) % colors.Count];
        }
    }
}
