using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Assets.MeldeFen.Common.Utils;
using Assets.Scripts.Ads;
using Assets.Scripts.Json;
using Assets.Scripts.View.Attribute;
using DG.Tweening;
using Gamelogic.Extensions;
using MeldeFen.TK2DEasyBinding.Extensions;
using State;
using View.M3;

namespace Assets.Scripts.View
{
    /// <summary>
    /// Before a level: it loads the save's current level onto the board and shows its name,
    /// goals and boosters; Click starts it with the boosters ticked, Back leaves for the tree.
    /// </summary>
    [BindingValue("M3StartView")]
    public class M3StartViewHandler : MyViewHandler<M3StartViewHandler>
    {
        /// <summary>
        /// The boosters offered before a level, by their keys in the save.
        /// </summary>
        private static readonly string[] BoosterKeys = {"Bombs", "Rainbow", "RainbowBomb"};

        public event Action CloseViewEvent;

        private readonly M3StartViewTargetWrappedItems _targets = new M3StartViewTargetWrappedItems();
        private readonly HashSet<string> _ticked = new HashSet<string>();

        protected override Expression<Func<object>> propertyExpression
        {
            get { return () => M3StartView.IsVisible; }
        }

        /// <summary>
        /// The levels ship as text assets M3Puzzles/N, numbered from 1. The daily box is offered
        /// while it was last opened before today.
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
            _ticked.Clear();
            UpdateBoosters();
            UpdateLives();
            binding.GameObject(() => M3StartView.OpenDSLView).SetActive(save.lastDLSDate.Date < DateTime.UtcNow.Date);

            SetOnClick(() => M3StartView.Click, () =>
            {
                save.playedM3Games++;
                foreach (var key in _ticked)
                {
                    core.AddBooster(key);
                    save.Boosters[key]--;
                }
                StateHolder.Instance.SaveGame();
                Close().OnComplete(Views.Get<M3BoardViewHandler>().Open);
            });
            SetOnClick(() => M3StartView.Back, () =>
            {
                OnBackButton();
            });
            SetOnClick(() => M3StartView.OpenDSLView, () => Views.Get<M3DSLViewHandler>().Open());
            SetOnClick(() => M3StartView.AddLives, () => Views.Get<M3OutOfLivesViewHandler>().Open());
            SetOnClick(() => M3StartView.RestoreLife, SimpleSingleton<AdMob>.Instance.ShowRewardBasedVideo);
        }

        /// <summary>
        /// A row for each booster with its count in the save: a click ticks or unticks it, and
        /// one with none left opens its purchase.
        /// </summary>
        public void UpdateBoosters()
        {
            binding.Clear(() => M3StartView.Boosters);
            foreach (var key in BoosterKeys)
            {
                int count;
                save.Boosters.TryGetValue(key, out count);
                var booster = key;
                binding.AddItem(() => M3StartView.Boosters, new ValueItem
                {
                    Value = key + " " + count,
                    IsChecked = _ticked.Contains(key),
                    OnClick = item =>
                    {
                        if (count == 0) Views.Get<M3BoosterPurchaseViewHandler>().Open(booster);
                        else if (!_ticked.Remove(booster)) _ticked.Add(booster);
                        UpdateBoosters();
                    }
                });
            }
        }

        /// <summary>
        /// With no life and no unlimited lives left, AddLives and RestoreLife stand in place of
        /// the start.
        /// </summary>
        public void UpdateLives()
        {
            var canStart = save.lives > 0 || save.UnlimitedLivesSecondsLeft() > 0;
            binding.GameObject(() => M3StartView.Click).SetActive(canStart);
            binding.GameObject(() => M3StartView.AddLives).SetActive(!canStart);
            binding.GameObject(() => M3StartView.RestoreLife).SetActive(!canStart);
        }

        /// <summary>
        /// A rewarded video watched to the end gives one life.
        /// </summary>
        public void OnWatchedVideo()
        {
            save.lives++;
            StateHolder.Instance.SaveGame();
            UpdateLives();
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
