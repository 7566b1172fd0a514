/*
 * Straight-line bombs that reach Level cells outward in each of their directions, with Level
 * capped at 6.
 */
using MeldeFen.Match3.Code.Control;
using Assets.MeldeFen.Match3;
using MeldeFen.TK2DEasyBinding.MonoView;

namespace MeldeFen.Match3.Code.Mechanic.Token.LineBomb
{
    public abstract class BaseLineBombToken : AbstractLineBombToken
    {
        private const int Max = 6;

        protected override int MaxLevel
        {
            get { return Max; }
        }

        public override OrderedSet<Gamelogic.Grids.RectPoint> SelectVictims()
        {
            OrderedSet<Gamelogic.Grids.RectPoint> victims = new OrderedSet<Gamelogic.Grids.RectPoint>();
            // i starts at 0, so the bomb's own cell comes first and the set drops repeats of it.
            // Example: a horizontal bomb at level 2 yields 5 cells, its own and two on each side.
            for (int i = 0; i <= Level; i++)
			{
                foreach (Gamelogic.Grids.RectPoint direction in LineBombDirections)
                {
                    victims.Add(Point + direction * i);
                }
			}

            return victims;
        }


    }
}
