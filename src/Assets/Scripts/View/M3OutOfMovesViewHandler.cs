using System;
using System.Linq.Expressions;
using Assets.Scripts.View.Attribute;
using Gamelogic.Extensions;
using State;
using UnityEngine;
using View.M3;

namespace Assets.Scripts.View
{
    /// <summary>
    /// The level ran out of moves: the goals still open, and a continue for coins that gives more
    /// moves and a bonus, a bigger one at each continue in the level. Back gives up.
    /// </summary>
    [BindingValue("M3OutOfMovesView")]
    public class M3OutOfMovesViewHandler : MyViewHandler<M3OutOfMovesViewHandler>
    {
        public const int Price = 100;
        public const int ExtraMoves = 5;

        public Transform Badge;
        public Transform BadgePosLeft;
        public Transform BadgePosRight;
        public Transform BadgePosInit;
        public Transform Pivot;
        public GameObject BoosterBadge1;
        public GameObject BoosterBadge2;
        public GameObject BoosterBadgePlus;

        /// <summary>
        /// With a listener, Back only raises ExitEvent and the listener calls Exit.
        /// </summary>
        public event Action ExitEvent;
        public event Action ContinueEvent;

        private static readonly Bonus[] Bonuses = {new BonusLevel1(), new BonusLevel2(), new BonusLevel3()};

        private readonly M3OutOfMovesViewTargetWrappedItems _targets = new M3OutOfMovesViewTargetWrappedItems();
        private Bonus _bonus;

        protected override Expression<Func<object>> propertyExpression
        {
            get { return () => M3OutOfMovesView.IsVisible; }
        }

        public override void Open()
        {
            base.Open();
            var core = Singleton<M3Core>.Instance;
            _targets.Clear();
            _targets.UpdateItems(core.targets);
            binding.SetText(() => M3OutOfMovesView.Price, Price.ToString());
            binding.SetVisible(() => M3OutOfMovesView.IsOutOfTime, false);
            // The continues already taken in this level are the moves added to the level's own.
            _bonus = Bonuses[Mathf.Min((core.maxSteps - core.Puzzle.steps) / ExtraMoves, Bonuses.Length - 1)];
            _bonus.PrepareBadge(this);

            SetOnClick(() => M3OutOfMovesView.Click, Continue);
            SetOnClick(() => M3OutOfMovesView.Back, () =>
            {
                if (ExitEvent != null) ExitEvent();
                else Exit();
            });
        }

        private void Continue()
        {
            if (save.coins < Price) return;
            save.coins -= Price;
            StateHolder.Instance.SaveGame();
            UnbindAll();
            Close();
            Singleton<M3Core>.Instance.AddMoves(ExtraMoves);
            _bonus.AddItems();
            if (ContinueEvent != null) ContinueEvent();
        }

        public void Exit()
        {
            UnbindAll();
            Close();
            Views.Get<M3TryAgainViewHandler>().Open();
        }
    }
}
