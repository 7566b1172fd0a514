using System;
using System.Linq.Expressions;
using Assets.MeldeFen.Common.Utils;
using Assets.Scripts.Json;
using Assets.Scripts.View.Attribute;
using DG.Tweening;
using Gamelogic.Extensions;
using State;
using UnityEngine;
using View.M3;

namespace Assets.Scripts.View
{
    /// <summary>
    /// Before a level: it loads the save's current level onto the board and shows its name and
    /// goals; Click starts it, Back leaves for the tree.
    /// </summary>
    [BindingValue("M3StartView")]
    public class M3StartViewHandler : MyViewHandler<M3StartViewHandler>
    {
        public Transform Center;
        public event Action CloseViewEvent;

        private readonly M3StartViewTargetWrappedItems _targets = new M3StartViewTargetWrappedItems();

        protected override Expression<Func<object>> propertyExpression
        {
            get { return () => M3StartView.IsVisible; }
        }

        /// <summary>
        /// The levels ship as text assets M3Puzzles/N, numbered from 1.
        /// </summary>
        public override void Open()
        {
            base.Open();
            var core = Singleton<M3Core>.Instance;
            var level = save.currentM3Puzzle.ToString();
            core.EditorUtils.LoadPuzzle(FileUtils_Blackies.LoadAndDeserializeFromAsset<NewPuzzleJson>(FileUtils_Blackies.LoadTextAsset("M3Puzzles/" + level)), level);
            binding.SetText(() => M3StartView.LevelName, core.GetLevelLabel());
            _targets.Clear();
            _targets.UpdateItems(core.targets);

            SetOnClick(() => M3StartView.Click, () =>
            {
                save.playedM3Games++;
                StateHolder.Instance.SaveGame();
                Close().OnComplete(Views.Get<M3BoardViewHandler>().Open);
            });
            SetOnClick(() => M3StartView.Back, () =>
            {
                OnBackButton();
            });
        }

        public override bool OnBackButton()
        {
            UnbindAll();
            global::Tree.TreeView.LoadScene("TreeScene");
            return true;
        }

        public Tween Close()
        {
            if (CloseViewEvent != null) CloseViewEvent();
            return CloseWithAnimation();
        }
    }
}
