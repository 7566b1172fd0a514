/*
 * Shows a popup that trades one hint for revealing the next step of the current level's
 * walkthrough. A click spends a hint through the save. On success the popup closes, the level's
 * revealed-step count in solutionOnLevels rises by one and is saved, and the input controller
 * highlights the step. The count is keyed by the current level name and capped at the puzzle's
 * solution length plus the count of non-jumping map entities. Closing clears the controller's
 * showingSolution flag and shrinks the popup before the base close runs.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Analytics;
using Assets.Scripts.Domain;
using MeldeFen.TK2DEasyBinding.MonoView;
using DG.Tweening;
using Gamelogic.Extensions;
using UnityEngine;
using Assets.Scripts.View.Attribute;

namespace Assets.Scripts.View
{
    /// <summary>
    /// Its static fields are referenced only inside expression lambdas passed to the binding, where
    /// they name the bound elements.
    /// </summary>
    public class OneMoreView
    {

        public static object IsVisible;
        public static object Click;
        public static object Back;
		
		

    }


    #region ViewHandler

    [BindingValue("OneMoreView")]
    public class OneMoreViewHandler : MyViewHandler<OneMoreViewHandler>
    {

        /// <summary>
        /// Reads through InputController.save on every access, so changes land in the persisted
        /// save object.
        /// </summary>
        protected static Dictionary<string, int> solutionOnLevels
        {
            get { return InputController.save.solutionOnLevels; }
        }

        protected static string levelName
        {
            
            get  { return AbstractLazySingleton<Settings>.Instance.GetLevelName();}

        }
        
        protected static string baseLevelName
        {
            
            get  { return AbstractLazySingleton<Settings>.Instance.GetBaseLevelName();}

        }

        protected static JsonPuzzle puzzle
        {
            get{ return AbstractLazySingleton<State.StateHolder>.Instance.HopoverPuzzle;}
        }

        /// <summary>
        /// Example with no entry yet, 5 solution steps and 3 non-jumping entities: the entry is
        /// created at 0 and raised to 1, and later calls stop at 8.
        /// </summary>
        public void AddOneWalkthroughStep()
        {
            if (!HasSolution)
            {
                solutionOnLevels.Add(levelName, 0);
            }

            solutionOnLevels[levelName] =
                Mathf.Clamp(solutionOnLevels[levelName] + 1, 0,
                    puzzle.solution.Count + Singleton<InputController>.Instance.GetNotJumpingMapEntities().Count);

            print("current solution state: " + solutionOnLevels[levelName]);
            
            Constants.UpdateHintsText();

            AbstractLazySingleton<State.StateHolder>.Instance.SaveGame();
            

            GATracker.Instance.LogEvent("In-Game Store", "Purchase", "HopoverWalkthroughStep", 1);

             // levelNumber is zero-padded to five digits, so level 42 is logged as 00042.
             GATracker.Instance.LogEvent("ItemsUsed", "HopoverWalkthroughStep", AbstractLazySingleton<Settings>.Instance.levelNumber.ToString("D5"), 1);

        }

        public bool HasSolutionAndAlreadyOpened
        {
            // Example: with 3 non-jumping entities, this becomes true only once the count reaches
            // 4.
            get { return HasSolution && solutionOnLevels[levelName] > Singleton<InputController>.Instance.GetNotJumpingMapEntities().Count; }
        }

        public bool HasSolution
        {
            get { return solutionOnLevels.ContainsKey(levelName); }
            
        }

        /// <summary>
        /// True when at least stepNumber steps are revealed. False when the level has no entry.
        /// </summary>
        public bool HasSolutionOnStep(int stepNumber)
        {
            return HasSolution && solutionOnLevels[levelName] >= stepNumber;
        }

        public static void ShowWalkthrough()
        {
            var input = Singleton<InputController>.Instance;

            input.HighlightSolutionStep();
        }

        protected override Expression<Func<object>> propertyExpression
        {
            get { return () => OneMoreView.IsVisible; }
        }

        public override bool OnBackButton()
        {
            Close();

            return true;
        }


        public override int ZOrder
        {
            get { return 1; }
        }

        public override void Open()
        {
            base.Open();

            Constants.ShakeScale(1, gameObject.transform);

            // These are bound directly on binding instead of through SetOnClick, so UnbindAll does
            // not clear them.
            binding.SetOnClick(() => OneMoreView.Back, Close);

            binding.SetOnClick(() => OneMoreView.Click, () =>
            {
                save.TrySpendHints(1, () =>
                {
                    // Close clears showingSolution at once and only delays the base close. It runs
                    // before the step is added and highlighted, so whatever the highlight sets is
                    // not reset afterwards.
                    Close();
                    AddOneWalkthroughStep();
                    ShowWalkthrough();
                });
            });
        }


        public override void Close()
        {
            // Unity's equality treats a destroyed object as null, so a Close after the view is
            // destroyed does nothing.
            if (gameObject == null)
            {
                return;
            }

            var input = Singleton<InputController>.Instance;
            input.showingSolution = false;

            var downscaleTransform = gameObject.transform;
            // Shrinks to 0.1 over 0.3 s. base.Close skips this override, so it is not re-entered.
            downscaleTransform.DOScale(new Vector3(0.1f, 0.1f, 1), 0.3f).OnComplete(
            () => base.Close()
                );
        }
    }

    #endregion
}
