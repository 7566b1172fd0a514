/*
 * Runs a bomb of price 1 that blasts its own cell and its four orthogonal neighbours. It counts
 * toward the BombsMatch4 target when it pops while free.
 */
using Assets.MeldeFen.Match3;
using Gamelogic.Grids;

namespace MeldeFen.Match3.Token
{
    public class BombMatch4 : AbstractBomb, MeldeFen.Match3.Code.Token.ICollectableMechanic
    {
        private readonly RectPoint[] _neighbourDirections = {RectPoint.North, RectPoint.East, RectPoint.South, RectPoint.West};

        public override int BombPrice
        {
            get { return 1; }
        }

        public override OrderedSet<RectPoint> SelectVictims()
        {
            // Victims come out in a fixed order: the centre first, then north, east, south and
            // west.
            var set = new OrderedSet<RectPoint>() {Point};
            foreach (var direction in _neighbourDirections)
            {
                set.Add(Point + direction);
            }
            return set;
        }

        protected override void OnPop()
        {
            base.OnPop();

            // The base pop runs every time, but the target counts only when the bomb is free.
            if (IsFree)
            {
                Core.PuzzleValues.IncTarget(PuzzleTargetType.BombsMatch4, TokenColor.All);
            }
        }

        public PuzzleTargetType PuzzleTargetType
        {
            get { return PuzzleTargetType.BombsMatch4; }
        }
    }
}
