/*
 * Open binds the hop-over board screen from Settings and the save, wires Undo, Hint and Pause, and
 * starts with Undo hidden and Restart not highlighted. While the board plays, other code calls
 * UpdateButtons to show Undo and highlight Restart, the Play methods for sound, and LaunchNightcap
 * to drop a pooled nightcap onto a piece. Hint picks between the walkthrough and the one-more view
 * by asking OneMoreViewHandler about the step the board has reached.
 */
using System;
using System.Linq.Expressions;
using Assets.Scripts.Grid;
using Assets.Scripts.View.Attribute;
using Audio;
using DG.Tweening;
using Gamelogic.Extensions;
using PathologicalGames;
using UnityEngine;

namespace Assets.Scripts.View
{
    /// <summary>
    /// The hop-over board's screen: the level name, the hints, Undo and the Restart highlight, and
    /// the board's sounds and nightcaps.
    /// </summary>
    [BindingValue("BoardView")]
    public class BoardViewHandler : MyViewHandler<BoardViewHandler>
    {
        /// <summary>
        /// Each of the four clips is set on the component and played once through AudioManager by
        /// the Play method of the same name.
        /// </summary>
        public AudioClip MetalSound;
        public AudioClip WooshSound;
        public AudioClip SlideSound;
        public AudioClip ShotSound;

        /// <summary>
        /// By EasyBinding's PathOf this names the binding path "BoardView.IsVisible".
        /// </summary>
        protected override Expression<Func<object>> propertyExpression { get { return () => BoardView.IsVisible; } }

        public override void Open()
        {
            base.Open();
            // The level number comes from Settings, which LevelsViewHandler.Play sets just before
            // it loads HopoverScene.
            binding.SetText<object>(() => BoardView.LevelNameText, Settings.Instance.levelNumber.ToString());
            binding.SetText<object>(() => BoardView.HintsText, save.hints.ToString());
            // Undo always goes to the InputController; whether the button shows is left to
            // UpdateButtons.
            binding.SetOnClick<object>(() => BoardView.Undo, () => Singleton<InputController>.Instance.Undo());
            binding.SetOnClick<object>(() => BoardView.Hint, Hint);
            binding.SetOnClick<object>(() => BoardView.Pause, () => Views.Get<PauseViewHandler>().Open());
            // Starts with Undo hidden and Restart plain; later UpdateButtons calls overwrite both
            // flags together.
            UpdateButtons(false, false);
        }

        /// <summary>
        /// With the step that the board has reached opened the walkthrough shows; else one more step is offered.
        /// </summary>
        private static void Hint()
        {
            var oneMore = Views.Get<OneMoreViewHandler>();
            var input = Singleton<InputController>.Instance;
            // For example, with 4 entities from GetNotJumpingMapEntities and 2 entries in steps,
            // step 7 is checked.
            if (oneMore.HasSolutionOnStep(input.GetNotJumpingMapEntities().Count + input.steps.Count + 1))
                OneMoreViewHandler.ShowWalkthrough();
            else
                oneMore.Open();
        }

        public void UpdateButtons(bool isUndoVisible, bool isRestartHighlighted)
        {
            binding.SetVisible<object>(() => BoardView.IsUndoVisible, isUndoVisible);
            binding.SetVisible<object>(() => BoardView.IsRestartHighlighted, isRestartHighlighted);
        }

        public void PlayMetal()
        {
            AudioManager.Instance.PlayOneShot(MetalSound);
        }

        public void PlayWoosh()
        {
            AudioManager.Instance.PlayOneShot(WooshSound);
        }

        public void PlaySlide()
        {
            AudioManager.Instance.PlayOneShot(SlideSound);
        }

        public void PlayShot()
        {
            AudioManager.Instance.PlayOneShot(ShotSound);
        }

        /// <summary>
        /// A nightcap drops onto the piece, then the callback runs.
        /// </summary>
        public void LaunchNightcap(MapEntity mapEntity, Action callback)
        {
            var nightcap = PoolManager.Pools["CommonPool"].Spawn(Singleton<Prefabs>.Instance.nightcap.transform);
            var position = mapEntity.transform.position;
            // The cap starts 300 units above the piece's position as it was at launch and moves
            // onto it in 0.5 seconds.
            nightcap.position = position + Vector3.up * 300f;
            nightcap.DOMove(position, 0.5f).OnComplete(() =>
            {
                PoolManager.Pools["CommonPool"].Despawn(nightcap);
                // The cap goes back to the same CommonPool before the callback runs; the callback
                // is called directly, so callers pass one.
                callback();
            });
        }
    }
}
