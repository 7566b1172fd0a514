/*
 * Cell mechanic keyed "FixedColorCell" with two states. When set, it shows a pooled
 * "colorFixedMark" part from CellMechanicNode on the cell at z offset -0.2. After loading, it
 * restores the color of the token on that cell from the puzzle JSON token at the same coordinates.
 */
using Assets.Scripts.Json;
using MeldeFen.Match3.Code;
using MeldeFen.Match3.Code.Mechanic.IntMechanic;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions.Algorithms;
using UnityEngine;

namespace MeldeFen.Match3.Mechanic.IntMechanic
{
    public class FixedColorCellIntMechanic : AbstractCellIntMechanic
    {
        public FixedColorCellIntMechanic(CellController cell) : base(cell)
        {
        }

        protected override void UpdateMechanicView()
        {
            AbstractToken.UpdateTokenPartView(Cell.parts, BoolValue, "colorFixedMark", Cell.transform,
                MechanicNode<CellMechanicNode>.Instance.ColorFixedMark, AbstractToken.SimplyRemovePart, null, -0.2f);
        }

        protected override void LoadArgsInternal(JsonArgs args)
        {
            // The base load runs first so that BoolValue reflects the loaded data before the color
            // step.
            base.LoadArgsInternal(args);
            if (BoolValue)
            {
                AbstractToken token;
                var core = M3Core.Instance;
                // TryGetValue leaves token null when the cell has no token, which skips the color
                // restore.
                core.tokens.TryGetValue(Cell.Point, out token);
                if (token != null)
                {
                    JsonToken jt = core.Puzzle.tokens.Find(t => t.x.Equals(Cell.Point.X) && t.y.Equals(Cell.Point.Y));
                    if (jt != null)
                        token.Color = (TokenColor) jt.color;
                }
            }
        }

        public override string MechanicKey
        {
            get { return "FixedColorCell"; }
        }

        public override int ValuesLimit
        {
            get { return 2; }
        }
    }
}
