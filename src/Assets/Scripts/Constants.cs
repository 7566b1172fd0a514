/*
 * Static helpers shared by the game's views: localized text, pack rewards from the loaded index,
 * screen flashes, scale punches, grouped close animations, fades over every tk2d sprite and text
 * under a transform, and the sound, music and hints bindings. The sound and music toggles and the
 * hints text all read the save held by StateHolder and go through the EasyBinding singleton. After
 * a click has flipped a flag and saved it, UpdateSoundButtonsView redraws the indicators, and it
 * can also be called alone to sync them with the save.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.View;
using Assets.TK2DEasyBinding.Core;
using Audio;
using DG.Tweening;
using I2.Loc;
using State;
using UnityEngine;
using SettingsView = global::View.SettingsView;

namespace Assets.Scripts
{
    public static class Constants
    {
        public static string GetPlatformDependentLocalization(string key)
        {
            return LocalizationManager.GetTranslation(key);
        }

        /// <summary>
        /// Uses the dictionary indexer, so a pack number missing from rewardsByPack throws
        /// KeyNotFoundException instead of returning null.
        /// </summary>
        public static int[] GetRewardsByPack(int packNumber)
        {
            return StateHolder.Instance.Index.rewardsByPack[packNumber];
        }

        /// <summary>
        /// The screen flashes black; the action runs while it is fully black.
        /// </summary>
        public static void FlashBlack(Action action, float duration)
        {
            global::Fx.Fader.Instance.FadeInOut(action, duration);
        }

        /// <summary>
        /// Sets the scale at once, then shakes it around that scale.
        /// </summary>
        public static Tween ShakeScale(float scale, Transform transform)
        {
            transform.localScale = new Vector3(scale, scale, 1);
            // The punch is a tenth of the target scale and leaves Z alone: scale 2 punches by 0.2
            // on X and Y over 0.3 seconds, then settles back at 2.
            return transform.DOPunchScale(new Vector3(0.1f * scale, 0.1f * scale, 0), 0.3f);
        }

        public static Sequence ShowCloseAnimation(List<AnimationBundle> animationBundles, Action closeCallback, float duration)
        {
            var sequence = DOTween.Sequence();

            foreach (var animationBundle in animationBundles)
            {
                // The shared duration has to be set before Tween() builds the tween, so the bundle
                // uses it; Join runs all the bundles in parallel, so the sequence lasts one
                // duration before the callback.
                animationBundle.Duration = duration;
                sequence.Join(animationBundle.Tween());
            }

            // A callback at the end rather than OnComplete, which callers set to chain their own.
            sequence.AppendCallback(() =>
            {
                // A null callback is allowed; with an empty bundle list the sequence holds only
                // this callback.
                if (closeCallback != null)
                {
                    closeCallback();
                }
            });

            return sequence;
        }

        /// <summary>
        /// Fades every sprite and text under the transform to the alpha.
        /// </summary>
        public static Tween DOFadeTransform(this Transform transform, float endValue, float duration, float delay = 0)
        {
            var sequence = DOTween.Sequence();
            foreach (var sprite in transform.GetComponentsInChildren<tk2dBaseSprite>())
            {
                sequence.Join(Fade(sprite, endValue, duration));
            }
            foreach (var label in transform.GetComponentsInChildren<tk2dTextMesh>())
            {
                sequence.Join(Fade(label, endValue, duration));
            }
            // The delay is set on the whole sequence, so every fade starts together; with no
            // sprites or texts the sequence is empty.
            return sequence.SetDelay(delay);
        }

        /// <summary>
        /// Sets every sprite and text under the transform to the alpha at once.
        /// </summary>
        public static void FadeTransformNow(Transform transform, float alpha)
        {
            foreach (var sprite in transform.GetComponentsInChildren<tk2dBaseSprite>())
            {
                SetAlpha(sprite, alpha);
            }
            foreach (var label in transform.GetComponentsInChildren<tk2dTextMesh>())
            {
                SetAlpha(label, alpha);
            }
        }

        public static Tween Fade(tk2dBaseSprite sprite, float endValue, float duration)
        {
            return sprite.DOFade(endValue, duration);
        }

        public static Tween Fade(tk2dTextMesh label, float endValue, float duration)
        {
            return label.DOFade(endValue, duration);
        }

        public static void SetAlpha(tk2dBaseSprite sprite, float alpha)
        {
            // Color is a struct, so it is copied, changed and assigned back; the alpha of the
            // property cannot be set in place.
            var color = sprite.color;
            color.a = alpha;
            sprite.color = color;
        }

        public static void SetAlpha(tk2dTextMesh label, float alpha)
        {
            var color = label.color;
            color.a = alpha;
            label.color = color;
        }

        /// <summary>
        /// The sound and music buttons switch their flag in the save and the sound with it.
        /// </summary>
        public static void SetupSoundButtonsBinding()
        {
            var binding = EasySingleton<EasyBinding>.Instance;
            binding.SetOnClick(() => SettingsView.SoundButton, () =>
            {
                // The save stores "off" flags, so the flag is flipped and saved first and its
                // negation is passed to the audio manager, then the indicators are redrawn from
                // the saved value.
                var save = StateHolder.Instance.Save;
                save.isSoundOff = !save.isSoundOff;
                StateHolder.Instance.SaveGame();
                AudioManager.Instance.EnableFx(!save.isSoundOff);
                UpdateSoundButtonsView();
            });
            binding.SetOnClick(() => SettingsView.MusicButton, () =>
            {
                var save = StateHolder.Instance.Save;
                save.isMusicOff = !save.isMusicOff;
                StateHolder.Instance.SaveGame();
                AudioManager.Instance.EnableMusic(!save.isMusicOff);
                UpdateSoundButtonsView();
            });
        }

        /// <summary>
        /// The board shows the hints left in the save.
        /// </summary>
        public static void UpdateHintsText()
        {
            // The count comes straight from the save, so this must be called again after each
            // change to the hints.
            EasySingleton<EasyBinding>.Instance.SetText(() => BoardView.HintsText, StateHolder.Instance.Save.hints.ToString());
        }

        public static void UpdateSoundButtonsView()
        {
            var binding = EasySingleton<EasyBinding>.Instance;
            // Each indicator is shown while its "off" flag is set, so a muted sound shows the
            // IsSoundOff mark.
            binding.SetVisible(() => SettingsView.IsSoundOff, StateHolder.Instance.Save.isSoundOff);
            binding.SetVisible(() => SettingsView.IsMusicOff, StateHolder.Instance.Save.isMusicOff);
        }
    }
}
