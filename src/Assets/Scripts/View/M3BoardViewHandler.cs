/*
 * BlackiesM3UIController forwards the board's step counts, puzzle load and pickaxe changes to this
 * handler, which writes them to M3BoardView bindings. Open shows the top panel, hides the time
 * limit, fills the pickaxe count and wires Pickaxe and Pause.
 */
using System;
using System.Linq.Expressions;
using Assets.MeldeFen.Common.Utils;
using Assets.Scripts.View.Attribute;
using View.M3;
using View.PauseViewBahaviour;

namespace Assets.Scripts.View
{
    /// <summary>
    /// The board's panel while a level is played: the moves, the goals, the pickaxes and Pause.
    /// </summary>
    [BindingValue("M3BoardView")]
    public class M3BoardViewHandler : MyViewHandler<M3BoardViewHandler>
    {
        /// <summary>
        /// Raised only by OnPuzzleLoaded, which BlackiesM3UIController.OnLoad calls; with no
        /// listener nothing happens.
        /// </summary>
        public event Action PuzzleLoadedEvent;

        protected override Expression<Func<object>> propertyExpression
        {
            get { return () => M3BoardView.IsVisible; }
        }

        public override void Open()
        {
            base.Open();
            binding.SetVisible(() => M3BoardView.IsUIVisible, true);
            binding.SetVisible(() => M3BoardView.HasTimeLimit, false);
            UpdatePickaxeCount();
            SetOnClick(() => M3BoardView.Pickaxe, () =>
            {
                // The save's count is checked at each click: above zero the cell chooser opens,
                // otherwise the out-of-pickaxes view opens. PopByPickaxe takes the pickaxe.
                if (save.pickaxes > 0) Views.Get<M3ChooseCellViewHandler>().Open();
                else Views.Get<M3OutOfPickaxesViewHandler>().Open();
            });
            SetOnClick(() => M3BoardView.Pause, () => Views.Get<PauseViewHandler>().Open(SimpleSingleton<M3PauseViewBehaviour>.Instance));
        }

        public void SetSteps(int currentStep, int maxSteps)
        {
            // For example, 7 and 20 show "7/20".
            binding.SetText(() => M3BoardView.Steps, currentStep + "/" + maxSteps);
        }

        public void UpdatePickaxeCount()
        {
            binding.SetText(() => M3BoardView.PickaxeCount, save.pickaxes.ToString());
        }

        public void HideTopPanel()
        {
            // Undoes the IsUIVisible set by Open.
            binding.SetVisible(() => M3BoardView.IsUIVisible, false);
        }

        public void OnPuzzleLoaded()
        {
            if (PuzzleLoadedEvent != null) PuzzleLoadedEvent();
        }
    }
}
