using System;
using System.Linq.Expressions;
using Assets.MeldeFen.Match3;
using Assets.Scripts.View;
using Assets.TK2DEasyBinding.Bindings;
using MeldeFen.Match3;
using MeldeFen.Match3.Code.Mock;
using UnityEngine;

namespace View.M3
{
    /// <summary>
    /// <c>M3OutOfMovesView</c> target wrapped items.
    /// </summary>
    public class M3OutOfMovesViewTargetWrappedItems : AbstractTargetWrappedItems
    {
        /// <summary>
        /// Binding path to the out-of-moves view's target list; the base class reads the items to
        /// show from it.
        /// </summary>
        private readonly Expression<Func<object>> _pathExpression = () => M3OutOfMovesView.Targets;
        protected override Expression<Func<object>> PathExpression
        {
            get { return this._pathExpression; }
        }

        protected override string GetTextByTarget(PuzzleTargetInst target)
        {
            var type = target.Type;
            var puzzleValues = Gamelogic.Extensions.Singleton<M3Core>.Instance.PuzzleValues;
            // What was collected of the goal's own token colour, shown against the goal amount.
            var targetValue = puzzleValues.GetValue(type, target.tokenColor);
            string template;
            BlackiesM3UIController.OutOfMovesTextTemplates.TryGetValue(type, out template);
            // A missing or empty template falls back to the generic "collected_n" key.
            if (string.IsNullOrEmpty(template))
            {
                template = "collected_n";
            }
            // Honey text gets only one format argument, the target amount; every other type gets
            // the collected amount first, then the goal amount.
            return type != PuzzleTargetType.Honey
                ? string.Format(State.StateHolder.GetTranslation(template), targetValue, target.amount)
                : string.Format(State.StateHolder.GetTranslation(template), target.amount);
        }

        protected override void SetPicture(tk2dItemBinding item, GameObject go)
        {
            M3UIController.SetPrettyPicture(item.GameObject.gameObject, go, 1f);
        }
    }
}
