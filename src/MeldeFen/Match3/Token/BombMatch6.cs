/*
 * Runs a bomb of price 3 whose blast combines a three-wide band reaching three cells north and
 * south, a three-tall band reaching three cells west and east, and diagonal rays of two cells.
 * That gives 37 distinct cells. It counts toward the BombsMatch6 target when popped while free.
 */
using Assets.MeldeFen.Match3;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Token
{
    public class BombMatch6 : AbstractBomb, MeldeFen.Match3.Code.Token.ICollectableMechanic
    {
        public override int BombPrice
        {
            get { return 3; }
        }

        public override OrderedSet<RectPoint> SelectVictims()
        {
            var set = new OrderedSet<RectPoint>() {Point};

            // Columns west, centre and east, with depth 4, reach up to 3 cells north and south: 21
            // cells.
            BuildOneDirection(set,
                new[] {Point + RectPoint.West, Point, Point + RectPoint.East},
                new[] {RectPoint.North, RectPoint.South}, 4);
            // Rows north, centre and south reach 3 cells west and east: 21 cells, 9 already
            // present.
            BuildOneDirection(set,
                new[] {Point + RectPoint.North, Point, Point + RectPoint.South},
                new[] {RectPoint.West, RectPoint.East}, 4);
            // The diagonal rays go 1 and 2 steps. The first step lies in the 3x3 core, so only the
            // four cells two steps away are new.
            BuildOneDirection(set,
                new[] {Point},
                new[] {RectPoint.SouthEast, RectPoint.SouthWest, RectPoint.NorthEast, RectPoint.NorthWest}, 3);

            return set;
        }

        /// <summary>
        /// Adds every list cell, then each cell shifted by each direction times 1 up to deepness
        /// minus 1; deepness 1 adds only the list.
        /// </summary>
        private static void BuildOneDirection(OrderedSet<RectPoint> set, RectPoint[] list, RectPoint[] directions, int deepness)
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
            if (IsFree)
            {
                // Passes an explicit trailing 1 to IncTarget, unlike the other bombs.
                Core.PuzzleValues.IncTarget(PuzzleTargetType.BombsMatch6, TokenColor.All,1);
            }
        }

        public PuzzleTargetType PuzzleTargetType
        {
            get { return PuzzleTargetType.BombsMatch6; }
        }
    }
}
