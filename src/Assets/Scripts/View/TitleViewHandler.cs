/*
 * Runs the title screen: Start sets up the platform, opens this view and starts background music,
 * and Open fills the progress texts and wires the buttons. The buttons lead to the puzzle scenes,
 * the match-three scene, the digger board view or the settings view. Progress comes from the
 * shared save and StateHolder data, which UptadeTexts reads and GiveUpdateReward writes back
 * through SaveGame. After a newer build is installed, a thank-you message hands out one hint, but
 * only to players who have finished at least one level.
 */
using Analytics;
using Assets.Scripts.View.Attribute;
using Assets.Scripts.View.Handler;
using Audio;
using MeldeFen.TK2DEasyBinding.MonoView;
using DG.Tweening;
using Fx;
using I2.Loc;
using State;
using System;
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using View;
using View.MonoView;

namespace Assets.Scripts.View {
    [BindingValue("TitleView")]
    public class TitleViewHandler : MyViewHandler<TitleViewHandler> {
        public AudioClip BgMusic;
        /// <summary>
        /// Ties this view's visibility to TitleVM.IsVisible.
        /// </summary>
        protected override Expression<System.Func<object>> propertyExpression { get { return ( () => TitleVM.IsVisible ); } }

        void Start() {
            // The platform is initialised before the view opens and music starts.
            Platform.Platf.Inst.Init();
            Views.Get<TitleViewHandler>().Open();
            AudioManager.Instance.PlayInBackground(0, BgMusic);
        }

        public override bool OnBackButton() {
            GATracker.Instance.StopSession();
            // Passing false kills every running tween without completing it first.
            DOTween.KillAll(false);
            // In the editor the process is left alive and the method just reports the back press
            // as handled.
            if (!Application.isEditor) {
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
            return true;
        }

        public override void Open() {
            base.Open();
            UptadeTexts();

            // The IsEnglish element is shown only while the current language name equals
            // "English".
            binding.SetVisible<object>(()=>TitleVM.IsEnglish, LocalizationManager.CurrentLanguage.Equals("English"));

            binding.SetOnClick<object>(()=> TitleVM.Play, Play);
            binding.SetOnClick<object>(()=> TitleVM.PlayM3, PlayM3);
            binding.SetOnClick<object>(()=> TitleVM.PlayDigger, PlayDigger);
            // Flashes black for 0.2 seconds, then closes the title and opens settings inside the
            // callback, so the swap is hidden by the flash.
            binding.SetOnClick<object>(()=> TitleVM.OpenSettings, () => {
                Constants.FlashBlack(()=> {
                    Close();
                    Views.Get<SettingsViewHandler>().Open();
                }, 0.2f);
            });

            Constants.SetupSoundButtonsBinding();
            Constants.UpdateSoundButtonsView();

            GATracker.Instance.LogScreen("Title");

            // GiveUpdateReward runs after a 0.3 second delay rather than immediately on open.
            DOTween.Sequence().SetDelay(0.3f).AppendCallback(GiveUpdateReward);
        }

        /// <summary>
        /// Fades in over 0.5 seconds. With no completed levels it sets level 1 and loads
        /// HopoverScene directly; otherwise it loads the level selection scene.
        /// </summary>
        System.Action playPuzzle = ()=> Fader.Instance.FadeIn(()=> {
            if (save.completed.Count == 0) {
                Settings.Instance.levelNumber = 1;
                SceneManager.LoadScene("HopoverScene");
            }
            else
                SceneManager.LoadScene("HopoverLevelsScene");
        }, 0.5f);

        public static void UptadeTexts() {
            int completed = save.completed.Count;
            int levelsNumber = StateHolder.Instance.Index.GetStarsNumber();
            // Example: 3 completed of 40 gives 3/40*100 = 7.5, which RoundToInt turns into 8.
            int percentage = Mathf.RoundToInt((float)completed / levelsNumber * 100);

            binding.SetText<object>(()=>TitleVM.ProgressText, completed + "/" + levelsNumber + " (" + percentage + "%)");
            binding.SetText<object>(()=>TitleVM.M3Puzzle, save.currentM3Puzzle.ToString());
            binding.SetText<object>(()=>TitleVM.M3Lives, save.lives.ToString());
            // Example: current puzzle 5 of 40 total gives 4*100/40 = 10, floored and inserted into
            // the localized "completed_text" format.
            binding.SetText<object>(()=>TitleVM.M3Progress, string.Format(ScriptLocalization.Get("completed_text"), Math.Floor(((save.currentM3Puzzle - 1) * 100 / (float)StateHolder.Instance.Index.totalM3Puzzles))));
        }

        static void GiveUpdateReward() {
            int currentBuildVersionCode = StateHolder.Instance.BuildValues.bundleVersionCode;
            // Only a build code newer than the one stored in the save triggers anything.
            if (currentBuildVersionCode > save.bunldeVersionCode) {
                // Returning players get the thank-you message; new players just have the version
                // recorded silently.
                if (save.completed.Count > 0) {
                    Views.Get<MessageViewHandler>().Open(
                        ScriptLocalization.Get("thank_you_for_update") + "\n" + ScriptLocalization.Get("we_love_you"),
                        false,
                        new[] {
                            new ButtonValues() {
                                // The version is stored only inside this button action, so the
                                // update counts as handled once the button is pressed.
                                action = ()=> {
                                int HINTS_AWARD = 1;
                                save.hints += HINTS_AWARD;
                                save.bunldeVersionCode = currentBuildVersionCode;
                                StateHolder.Instance.SaveGame();

                                // Animates the hint award flying from (0,0) to (800,-400) at depth
                                // -10.
                                ResourceEmitterView.Instance.EmitResources(new Vector3(0, 0, -10), new Vector3(800, -400, -10), "Hints", HINTS_AWARD, false, false, delegate {
                            });
                        },
                                hasPriceText = true
                            }
                        },
                        true
                    );
                }
                else {
                    save.bunldeVersionCode = currentBuildVersionCode;
                    StateHolder.Instance.SaveGame();
                }
            }
        }


        void PlayM3() { 
            // ShowComingSoon has already shown its message when it returns true, so no scene is
            // loaded.
            if (ShowComingSoon()) {
                return;
            }

            Constants.FlashBlack(()=> {
                SceneManager.LoadScene("M3Scene");
            }, 0.2f);
        }

        /// <summary>
        /// A current puzzle past the total means every match-three puzzle is done: a message says
        /// that new levels come soon, and no level starts.
        /// </summary>
        public static bool ShowComingSoon() {
            // Example: with 40 puzzles in total, a current puzzle of 41 triggers the message.
            if (save.currentM3Puzzle> StateHolder.Instance.Index.totalM3Puzzles) {
                Views.Get<MessageViewHandler>().Open(
                    ScriptLocalization.Get("new_levels_coming_soon"),
                    false,
                    new[] {
                        new ButtonValues() {
                            action = ()=> {},
                            text = "OK"
                        }
                    },
                    false
                );
                return true;
            }
            return false;
        }

        void Play() => playPuzzle();
        void PlayDigger() {
                // Unlike match-three, the digger board opens as a view in this scene after the
                // title closes.
                Constants.FlashBlack(()=>{
                    Close();
                    Views.Get<DiggerBoardViewHandler>().Open();
                }, 0.2f);
            }
        }
    }
