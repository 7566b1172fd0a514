/*
 * Runs a bomb of price 2 whose blast is a plus shape: a band three cells wide reaching two cells
 * north and south, joined with a band three cells tall reaching two cells west and east. That
 * makes 21 distinct cells, with the shared 3x3 core counted once. It counts toward the BombsMatch5
 * target when popped while free.
 */
using Assets.MeldeFen.Match3;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Token
{
    public class BombMatch5 : AbstractBomb, MeldeFen.Match3.Code.Token.ICollectableMechanic
    {
        public override int BombPrice
        {
            get { return 2; }
        }

        public override OrderedSet<RectPoint> SelectVictims()
        {
            return GetVictimsByPivot(Point);
        }

        /// <summary>
        /// The blast of a BombMatch5 standing at the pivot.
        /// </summary>
        public static OrderedSet<RectPoint> GetVictimsByPivot(RectPoint pivot)
        {
            // The pivot goes in first so that it leads the ordered victim list.
            var set = new OrderedSet<RectPoint>() {pivot};
            // This pass covers the west, centre and east columns, each extended two cells north
            // and south: 15 cells.
            BuildOneDirection(set,
                new[] {pivot + RectPoint.West, pivot, pivot + RectPoint.East},
                new[] {RectPoint.North, RectPoint.South});
            // This pass covers the north, centre and south rows, each extended two cells west and
            // east: 15 cells, 9 of which the first pass already added.
            BuildOneDirection(set,
                new[] {pivot + RectPoint.North, pivot, pivot + RectPoint.South},
                new[] {RectPoint.West, RectPoint.East});
            return set;
        }

        protected override void OnPop()
        {
            base.OnPop();
            if (IsFree)
            {
                Core.PuzzleValues.IncTarget(PuzzleTargetType.BombsMatch5, TokenColor.All);
            }
        }
	
        /// <summary>
        /// Adds the three base cells, then steps each of them 1 and 2 cells along both directions.
        /// The fixed bounds of 3 and 2 require list to hold at least three entries and directions
        /// at least two.
        /// </summary>
        private static void BuildOneDirection(OrderedSet<RectPoint> set, RectPoint[] list, RectPoint[] directions)
        {
            for (int i = 0; i < 3; i++)
            {
                set.Add(list[i]);
            }

            for (int deep = 1; deep < 3; deep++)
            {
                for (int i = 0; i < 3; i++)
                {
                    for (int d = 0; d < 2; d++)
                    {
                        set.Add(list[i] + directions[d]*deep);
                    }
                }
            }
        }

        public PuzzleTargetType PuzzleTargetType
        {
            get { return PuzzleTargetType.BombsMatch5; }
        }
    }
}
