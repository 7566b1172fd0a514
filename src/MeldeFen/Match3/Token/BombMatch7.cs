/*
 * Runs a bomb of price 4 whose blast combines a five-wide band reaching four cells north and
 * south, a five-tall band reaching four cells west and east, and diagonal rays of three cells.
 * That gives 69 distinct cells. It counts toward the BombsMatch7 target when popped while free.
 */
using Assets.MeldeFen.Match3;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Token
{
    public class BombMatch7 : AbstractBomb, MeldeFen.Match3.Code.Token.ICollectableMechanic
    {
        public override int BombPrice
        {
            get { return 4; }
        }

        public override OrderedSet<RectPoint> SelectVictims()
        {
            var set = new OrderedSet<RectPoint>() {Point};
            // Five columns, from two west to two east, each reach 4 cells north and south: 45
            // cells.
            BuildOneDirection(set,
                new[]
                {
                    Point + RectPoint.West, Point, Point + RectPoint.East, Point + RectPoint.West*2,
                    Point + RectPoint.East*2
                },
                new[] {RectPoint.North, RectPoint.South}, 5);
            // Five rows reach 4 cells west and east: 45 cells, 25 of which overlap the first band.
            // The list order here sets the order in which these victims appear.
            BuildOneDirection(set,
                new[]
                {
                    Point + RectPoint.North, Point, Point + RectPoint.South, Point + RectPoint.South*2,
                    Point + RectPoint.North*2
                },
                new[] {RectPoint.West, RectPoint.East}, 5);

            // The diagonal rays go 1 to 3 steps. Steps 1 and 2 fall in the 5x5 overlap, so only
            // the four cells three steps out are new.
            BuildOneDirection(set,
                new[] {Point},
                new[] {RectPoint.SouthEast, RectPoint.SouthWest, RectPoint.NorthEast, RectPoint.NorthWest}, 4);

            return set;
        }

        /// <summary>
        /// Same walk as in the other bombs: the list cells first, then each one pushed along each
        /// direction from 1 to deepness minus 1.
        /// </summary>
        private static void BuildOneDirection(OrderedSet<RectPoint> set, RectPoint[] list, RectPoint[] directions,
            int deepness)
        {
            for (int i = 0; i < list.Length; i++)
            {
                set.Add(list[i]);
            }

            for (int deep = 1; deep < deepness; deep++)
            {
                for (int i = 0; i < list.Length; i++)
                {
                    for (int j = 0; j < directions.Length; j++)
                    {
                        set.Add(list[i] + directions[j]*deep);
                    }
                }
            }
        }

        protected override void OnPop()
        {
            base.OnPop();
            // The base pop always runs, but the BombsMatch7 target counts only when the bomb is
            // free.
            if (IsFree)
            {
                Core.PuzzleValues.IncTarget(PuzzleTargetType.BombsMatch7, TokenColor.All);
            }
        }

        public PuzzleTargetType PuzzleTargetType
        {
            get { return PuzzleTargetType.BombsMatch7; }
        }
    }
}
