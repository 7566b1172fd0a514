/*
 * Fills the in-game target list bound to M3BoardView.Targets, one entry per puzzle target with its
 * picture and progress text. The same stored path expression is used for the binding and for
 * Clear, which also moves the bound transform back to its local origin.
 */
using System.Linq.Expressions;
using Assets.MeldeFen.Match3;
using Assets.Scripts.View;
using Assets.TK2DEasyBinding.Bindings;
using Assets.TK2DEasyBinding.Core;
using MeldeFen.Match3.Code.Mock;
using MeldeFen.Match3.Code.Puzzle;
using Gamelogic.Extensions;
using UnityEngine;

namespace View.M3 {
    public class InGameTargetWrappedItems : AbstractTargetWrappedItems {
        private readonly Expression<System.Func<object>> _pathExpression = () => M3BoardView.Targets;

        protected override Expression<System.Func<object>> PathExpression { get { return _pathExpression; } }

        protected override string GetTextByTarget(PuzzleTargetInst target) {
            // Text is progress over goal taken from PuzzleValues, for example "3/10"; Honey
            // targets show only the amount.
            var text = Singleton<M3Core>.Instance.PuzzleValues.GetValue(target.Type, target.tokenColor) + "/" + target.amount;
            return target.Type != PuzzleTargetType.Honey ? text : target.amount.ToString();
        }

        protected override void SetPicture(tk2dItemBinding item, GameObject go) {
            M3UIController.SetPrettyPicture(item.GameObject.gameObject, go, 1);
        }

        public override void Clear() {
            base.Clear();
            EasySingleton<EasyBinding>.Instance.Transform<object>(_pathExpression).ResetLocalPosition();
        }
    }
}
