/*
 * Base for integer mechanics attached to a cell, storing the value under a level key in the
 * mechanic's own args entry. Hit lowers the value by one, or to zero when the cell's token was
 * popped by a tractor.
 */
using System.Collections.Generic;
using Assets.Scripts.Json;

namespace MeldeFen.Match3.Code.Mechanic.IntMechanic
{
    public abstract class AbstractCellIntMechanic : AbstractIntMechanic
    {
        protected readonly CellController Cell;

        protected AbstractCellIntMechanic(CellController cell)
        {
            Cell = cell;
        }

        protected bool BoolValue
        {
            get { return _intValue > 0; }
        }

        protected override void LoadArgsInternal(JsonArgs args)
        {
            // Indexes the dictionaries directly, so loading throws when the entry or its level key
            // is missing.
            IntValue = args.mechArgs[MechanicKey]["level"];
        }

        public override void SetArgs(JsonArgs args)
        {
            // A zero value writes nothing, so a cell without the mechanic leaves no entry.
            if (IntValue == 0)
            {
                return;
            }

            args.mechArgs[MechanicKey] = new Dictionary<string, int> {{"level", IntValue}};
        }

        /// <summary>
        /// Each decrement goes through the setter, so the view is redrawn once per step.
        /// </summary>
        protected virtual void Hit()
        {
            IntValue--;
            if (Cell.Token != null)
            {
                if (Cell.Token.PopContext.byTractor)
                {
                    while (IntValue > 0)
                    {
                        IntValue--;
                    }    
                }
                
            }
        }
    }
}
