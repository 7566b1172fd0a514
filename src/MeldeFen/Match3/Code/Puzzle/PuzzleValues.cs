/*
 * Tallies puzzle target progress per target type and token color, plus level flags. IncTarget adds
 * to a counter, clamps it to M3Core's target amount and refreshes the targets view; GetValue reads
 * it back, returning 0 when absent.
 */
using System.Collections.Generic;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Token;
using Gamelogic.Extensions;

namespace MeldeFen.Match3.Code.Puzzle {
    public class PuzzleValues {
        private readonly List<PuzzleTarget> _list = new List<PuzzleTarget>();
        public bool IsComplete, IsFailed, AllBombsCleared;

        public void IncTarget(PuzzleTargetType puzzleTargetType, TokenColor tokenColor = TokenColor.All, int value = 1) {
            // TokenColor.All matches the first entry of this type whatever its color; a new entry
            // is created only when nothing matches.
            PuzzleTarget target = _list.Find(t => t.type == puzzleTargetType && (tokenColor == TokenColor.All || t.tokenColor == tokenColor));
            if(target == null) {
                target = new PuzzleTarget {type = puzzleTargetType, tokenColor = tokenColor};
                _list.Add(target);
            }

            target.amount += value;
            PuzzleTargetInst targetInst = Singleton<M3Core>.Instance.GetPuzzleTargetInstByType(puzzleTargetType, tokenColor);
            // A target amount of 0 means no cap; for example, 9 + 3 against a target of 10 stores
            // 10.
            if(targetInst != null && targetInst.amount > 0 && target.amount > targetInst.amount) {
                target.amount = targetInst.amount;
            }

            Singleton<M3Core>.Instance.UpdateTargetsView();
        }

        public int GetValue(PuzzleTargetType type, TokenColor tokenColor = TokenColor.All) {
            PuzzleTarget target = _list.Find(t => t.type == type && (tokenColor == TokenColor.All || t.tokenColor == tokenColor));
            return target == null ? 0 : target.amount;
        }

        public void SetFailed() {
            IsFailed = true;
        }

        public bool IsCompleteOrFailed => IsComplete || IsFailed;
    }
}
