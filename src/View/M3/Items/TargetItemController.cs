// ReSharper disable CheckNamespace

using System;
using Assets;
using Assets.MeldeFen.Match3;
using MeldeFen.Match3.Code.Core;
using Gamelogic.Extensions;
using Items.Common;
using UnityEngine;

namespace View.M3.Items
{
    public class TargetItemController : ItemController
    {
        public enum TargetItemType { Start, OutOfMoves }

        public tk2dTextMesh Text;
        public GameObject Checked;
        
        /// <summary>
        /// Shows the goal's picture, chosen by target type and token color, then fills the label:
        /// Start shows the required amount and clears the check mark, while OutOfMoves shows
        /// progress and sets the check mark; any other enum value throws.
        /// </summary>
        public void Init(PuzzleTargetInst target, TargetItemType type)
        {
            var prefab = Singleton<M3Prefabs>.Instance.GetGOByTargetTypeInst(target, target.tokenColor);
            M3UIController.SetPrettyPicture(gameObject, prefab, 1f);
            
            switch (type)
            {
                case TargetItemType.Start:
                    SetStartText(target);
                    break;
                case TargetItemType.OutOfMoves:
                    SetOutOfMovesText(target);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }

        private void SetOutOfMovesText(PuzzleTargetInst target)
        {
            var type = target.Type;
            var puzzle = Singleton<M3Core>.Instance.PuzzleValues;
            // The collected count is read with the goal's own color, as the check mark below is.
            var value = puzzle.GetValue(type, target.tokenColor);
            string templateKey;

            // TryGetValue leaves templateKey null when the type has no entry, and the check below
            // then falls back to "collected_n".
            Assets.Scripts.View.BlackiesM3UIController.OutOfMovesTextTemplates.TryGetValue(type, out templateKey);

            if (string.IsNullOrEmpty(templateKey))
            {
                templateKey = "collected_n";
            }

            // Honey templates get only the required amount as {0}; every other type gets the
            // collected value as {0} and the required amount as {1}, so 3 collected of 10 formats
            // with (3, 10).
            Text.text = type == PuzzleTargetType.Honey
                ? string.Format(State.StateHolder.GetTranslation(templateKey), target.amount)
                : string.Format(State.StateHolder.GetTranslation(templateKey), value,
                    target.amount);
            
            // The check mark turns on once the collected value meets or passes the goal, as with
            // 10 of 10 or 12 of 10.
            Checked.SetActive(Singleton<M3Core>.Instance.PuzzleValues.GetValue(target.Type, target.tokenColor) >= target.amount);
        }

        private void SetStartText(PuzzleTargetInst target)
        {
            string templateKey;

            Assets.Scripts.View.BlackiesM3UIController.StartTextTemplates.TryGetValue(target.Type, out templateKey);

            if (string.IsNullOrEmpty(templateKey))
            {
                templateKey = "collect_n";
            }

            // Unlike the out-of-moves text, this key is resolved through
            // Constants.GetPlatformDependentLocalization rather than StateHolder.GetTranslation.
            Text.text = string.Format(Assets.Scripts.Constants.GetPlatformDependentLocalization(templateKey), target.amount);
            Checked.SetActive(false);
        }
    }
}
