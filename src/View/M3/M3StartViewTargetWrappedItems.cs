/*
 * Feeds start-screen goal entries to the shared target-list base. It binds to M3StartView.Targets,
 * captions each goal from a per-type localized template filled with only the goal amount, and
 * never marks a goal as checked.
 */
using System;
using System.Linq.Expressions;
using Assets.MeldeFen.Match3;
using Assets.Scripts;
using Assets.Scripts.View;
using Assets.TK2DEasyBinding.Bindings;
using MeldeFen.Match3.Code.Mock;
using UnityEngine;

namespace View.M3
{
    /// <summary>
    /// <c>M3StartView</c> target wrapped items.
    /// </summary>
    public class M3StartViewTargetWrappedItems : AbstractTargetWrappedItems
    {
        private readonly Expression<Func<object>> _pathExpression = () => M3StartView.Targets;
        protected override Expression<Func<object>> PathExpression
        {
            get { return this._pathExpression; }
        }

        protected override string GetTextByTarget(PuzzleTargetInst target)
        {
            string template;
            // A type with no entry leaves template null, and an empty entry counts the same, so
            // both fall back to the default key.
            BlackiesM3UIController.StartTextTemplates.TryGetValue(target.Type, out template);
            if (string.IsNullOrEmpty(template))
                template = "collect_n";
            // Only target.amount is passed, so the template's first placeholder receives it.
            return string.Format(Constants.GetPlatformDependentLocalization(template), target.amount);
        }

        protected override void SetPicture(tk2dItemBinding item, GameObject go)
        {
            M3UIController.SetPrettyPicture(item.GameObject.gameObject, go, 1f);
        }
        protected override bool IsChecked(PuzzleTargetInst target)
        {
            return false;
        }
    }
}
