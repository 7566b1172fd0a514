/*
 * Base for mechanics bound to a single cell, fixed at construction.
 */
namespace MeldeFen.Match3.Code.Mechanic
{
    public abstract class AbstractCellMechanic: AbstractMechanic
    {
        protected readonly CellController Cell;

        protected AbstractCellMechanic(CellController cell) {
            Cell = cell;
        }
    }
}
