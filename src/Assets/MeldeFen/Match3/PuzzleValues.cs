/*
 * Keeps running counts of puzzle targets, each entry keyed by a target type and token color.
 * IncTarget adds to them and GetValue reads them back.
 */
using System.Collections.Generic;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions;

namespace Assets.MeldeFen.Match3
{
    public class PuzzleValues
    {
        public bool IsComplete;
        public bool AllBombsCleared;

        private readonly List<PuzzleTarget> _list = new List<PuzzleTarget>();

        public PuzzleValues() {}

        public void IncTarget(PuzzleTargetType type, TokenColor tokenColor = TokenColor.All)
        {
            // With TokenColor.All, the first entry of this type is taken whatever its color. With
            // a specific color, a new entry with that color is created when none matches.
            PuzzleTarget t = _list.Find(delegate(PuzzleTarget target)
                {
                    return target.type == type &&
                           (tokenColor == TokenColor.All || target.tokenColor == tokenColor);
                }
            );

            if (t == null)
            {
                t = new PuzzleTarget { type = type, tokenColor = tokenColor };
                _list.Add(t);
            }

            t.amount++;

            // The targets view is refreshed after every single increment.
            Singleton<M3Core>.Instance.UpdateTargetsView();
        }

        public int GetValue(PuzzleTargetType type, TokenColor tokenColor = TokenColor.All)
        {
            PuzzleTarget t = _list.Find((delegate (PuzzleTarget target)
                {
                    return target.type == type &&
                           (tokenColor == TokenColor.All || target.tokenColor == tokenColor);
                }));

            // As in the lookup above, TokenColor.All returns the first matching entry's amount
            // rather than a sum, and 0 when nothing matches.
            return t == null ? 0 : t.amount;
        }
    }
}
