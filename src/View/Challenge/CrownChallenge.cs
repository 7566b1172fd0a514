/*
 * Runs a timed crown challenge on the match-3 start screen: TryInit starts a four-hour run when
 * enough days have passed since the last one and the saved level is in range, and Load restores a
 * saved run. Each Next on the victory screen earns a crown, up to three, and OnPuzzleLoaded turns
 * the crown count into starting boosters. Quitting from out-of-moves warns once, and a second exit
 * clears the crowns. Every change goes through Commit, which writes the run into the save as a
 * JsonChallenge; when Till passes, ChallengeIsOver clears it and disables the object, which
 * unsubscribes its events in OnDisable.
 */
using System;
using System.Collections.Generic;
using Analytics;
using Assets.Scripts;
using Assets.Scripts.Json;
using Assets.Scripts.Utils;
using Assets.Scripts.View;
using Assets.Scripts.View.Attribute;
using Assets.Scripts.View.VictoryViewBehaviour;
using Audio;
using MeldeFen.Match3.Code.Puzzle;
using MeldeFen.TK2DEasyBinding.MonoView;
using Gamelogic.Extensions;
using State;
using TinyMessenger;
using UnityEngine;
using View.PauseViewBahaviour;

namespace View.Challenge {
	public class CrownChallenge : AbstractResourceSingleton<CrownChallenge> {
		public tk2dUIItem Button;
		public tk2dTextMesh ButtonText;
		public tk2dSprite ButtonSprite;
		public tk2dSprite WarningSprite;
		public GameObject Warning;
		public tk2dTextMesh TimeText;
		public CrownChallengeRulesView RulesView;
		public NewCrownView NewCrownView;
		public AudioClip GetCrownSound;
		public GameObject[] Boosters;

		/// <summary>
		/// UTC moment the run ends; Update and Load compare it with DateTime.UtcNow, and it is
		/// saved as TillDate.
		/// </summary>
		public DateTime Till;

		private M3StartViewHandler _startView;
		private M3OutOfMovesViewHandler _outOfMovesView;
		private M3BoardViewHandler _boardView;
		private KeyListener _keyListener;
		/// <summary>
		/// Crowns held, kept within 0..3 by OnClickNext; it picks the boosters and the button
		/// sprite.
		/// </summary>
		private int _won;
		/// <summary>
		/// Victories since the last reset, with no cap; ResetProgress logs it to analytics and
		/// zeroes it.
		/// </summary>
		private int _wonPerRound;

		private void Awake() {
			// The button is moved under the start view's Center transform, so it is shown with
			// that view.
			Button.transform.SetParent(M3StartViewHandler.Instance.Center);
			Button.gameObject.SetActive(true);
			RulesView.gameObject.SetActive(false);
			NewCrownView.gameObject.SetActive(false);
			_startView = M3StartViewHandler.Instance;
			_outOfMovesView = M3OutOfMovesViewHandler.Instance;
			_boardView = M3BoardViewHandler.Instance;
			_keyListener = KeyListener.Instance;
			Button.OnClick += OpenRulesView;
		}

		private void OpenRulesView() {
			RulesView.Open();
		}

		/// <summary>
		/// Each subscription here is removed in OnDisable, so deactivating the object in
		/// ChallengeIsOver stops all event handling.
		/// </summary>
		private void OnEnable() {
			_startView.CloseViewEvent += OnCloseStartView;
			_outOfMovesView.ExitEvent += OnExitEvent;
			_outOfMovesView.ContinueEvent += OnContinueEvent;
			_boardView.PuzzleLoadedEvent += OnPuzzleLoaded;
			_keyListener.EscapeButtonEvent += OnEscape;
		    M3VictoryViewBehavior.Instance.M3VictoryClickNextEvent += OnClickNext;
		    M3PauseViewBehaviour.Instance.M3RestartEvent += OnClickRestart;
		}


		private void OnDisable() {
			_startView.CloseViewEvent -= OnCloseStartView;
			_outOfMovesView.ExitEvent -= OnExitEvent;
			_outOfMovesView.ContinueEvent -= OnContinueEvent;
			_boardView.PuzzleLoadedEvent -= OnPuzzleLoaded;
			_keyListener.EscapeButtonEvent -= OnEscape;
		    M3VictoryViewBehavior.Instance.M3VictoryClickNextEvent -= OnClickNext;
		    M3PauseViewBehaviour.Instance.M3RestartEvent -= OnClickRestart;
		}



		private void OnContinueEvent() {
			if (Warning.gameObject.activeSelf) {
				Warning.SetActive(false);
			}
		}

	    private void OnClickRestart() {
	        ResetProgress();
	    }

	    /// <summary>
	    /// Closes only the first open popup, NewCrownView before RulesView, and adds it to the list
	    /// so the caller can see the escape was used; with neither open the list is left unchanged.
	    /// </summary>
	    private void OnEscape(List<object> obj) {
			var views = new SimpleView[] { NewCrownView, RulesView };
		    foreach (var view in views) {
		        if (view.gameObject.activeSelf) {
		            view.Close();
		            obj.Add(view);
		            return;
		        }
		    }
		}



		private void Update() {
			if (Button.gameObject.activeInHierarchy) {
				// Clamping keeps a passed Till from giving negative seconds: Till 90.4 s ahead
				// shows 90, and 5 s past shows 0 and ends the run.
				var secondsLeft = Mathf.Clamp((int)(Till - DateTime.UtcNow).TotalSeconds, 0, int.MaxValue);
				TimeText.text = Assets.Scripts.Utils.TimeFormat.Format(secondsLeft);
				if (secondsLeft <= 0) {
					ChallengeIsOver();
				}
			}

		}

		/// <summary>
		/// lastCrownChallengeDate is set to Till here, so TryInit's ten-day wait counts from the
		/// end of this run.
		/// </summary>
		private void ChallengeIsOver() {
			if (RulesView.gameObject.activeSelf) {
				RulesView.Close();
			}

			if (NewCrownView.gameObject.activeSelf) {
				NewCrownView.Close();
			}

			if (Warning.gameObject.activeSelf) {
				Warning.SetActive(false);
			}
			Button.gameObject.SetActive(false);
			StateHolder.Instance.Save.CurrentChallenge = null;
			StateHolder.Instance.Save.lastCrownChallengeDate = Till;
			StateHolder.Instance.SaveGame();
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Boosters stack with crowns: 1 gives BombMatch5, 2 adds RainbowToken, 3 adds
		/// SmartRocketPackToken, and 0 gives none.
		/// </summary>
		private void OnPuzzleLoaded() {
			if (_won == 1) {
				M3Core.Instance.AddBoosterByName("BombMatch5");
			} else if (_won == 2) {
				M3Core.Instance.AddBoosterByName("BombMatch5");
				M3Core.Instance.AddBoosterByName("RainbowToken");
			} else if (_won == 3) {
				M3Core.Instance.AddBoosterByName("BombMatch5");
				M3Core.Instance.AddBoosterByName("RainbowToken");
				M3Core.Instance.AddBoosterByName("SmartRocketPackToken");
			}

		}

		private void OnExitEvent() {
			// The first exit with crowns only shows the warning with the current crown sprite and
			// keeps the view open; the next exit, or any exit with no crowns, really exits and
			// wipes progress, while Continue hides the warning again.
			if (Warning.activeSelf || _won == 0) {
				_outOfMovesView.Exit();
				Warning.SetActive(false);
				ResetProgress();
			} else {
				WarningSprite.SetSprite("Crown" + _won);
				Warning.SetActive(true);
			}
		}

		/// <summary>
		/// If this round had wins, they are logged with the level label before being zeroed; Commit
		/// then saves and refreshes the button.
		/// </summary>
		private void ResetProgress() {
			_won = 0;
			if (_wonPerRound > 0) {
				GATracker.Instance.LogEvent("Balance", "CrownRoundComplete", M3Core.Instance.GetLevelLabel(), _wonPerRound);
				_wonPerRound = 0;
			}
			Commit();
		}

		private void OnClickNext() {
			var previousWon = _won;
			// The clamp stops at three: from 3 a win leaves _won at 3, so no popup appears and the
			// start view opens directly, while _wonPerRound still rises.
			_won = Mathf.Clamp(_won + 1, 0, 3);
			_wonPerRound++;

			if (previousWon != _won) {
				AudioManager.Instance.PlayOneShot(GetCrownSound, 1f);
				// NewCrownView opens the start view itself after its close animation, so both
				// branches end on the start view.
				NewCrownView.Open(_won);
				Commit();
			} else  {
				Views.Get<M3StartViewHandler>().Open();
			}
		}

		private void Commit() {
			StateHolder.Instance.Save.CurrentChallenge = ToJson();
			StateHolder.Instance.SaveGame();
			UpdateText();
		}

		private void OnCloseStartView() {
		}

		/// <summary>
		/// Only "won" is read back; wonPerRound is left as it is.
		/// </summary>
		public void LoadArgs(JsonArgs args) {
			int won;
			args.ints.TryGetValue("won", out won);
			_won = won;
			UpdateText();
		}

		/// <summary>
		/// Uses the same keys that LoadArgs and InitNew use.
		/// </summary>
		private JsonArgs GetArgs() {
			return new JsonArgs() {
				ints = {
					{"won", _won},
					{"wonPerRound", _wonPerRound},
				}
			};
		}

		public JsonChallenge ToJson() {
			// Name is the runtime type name, which is "CrownChallenge" for this class.
			return new JsonChallenge() {
				Name = GetType().Name,
				TillDate = Till,
				Args = GetArgs()
			};
		}

		private void UpdateText() {
			ButtonText.text = "Won: " + _won;
			// Zero crowns show the generic icon at 1.7 times scale; 1 to 3 show Crown1..Crown3 at
			// normal scale.
			var spriteName = _won <= 0 ? "Crown_Icon" : "Crown" + _won;
			var scale = _won <= 0 ? 1.7f : 1f;
			ButtonSprite.SetSprite(spriteName);
			ButtonSprite.scale = Vector3.one * scale;
		}

		private void InitNew() {
			var args = new JsonArgs();
			args.ints["won"] = 0;
			args.ints["wonPerRound"] = 0;
			// lastCrownChallengeDate also gets the end time at the start, so the ten-day gap is
			// measured from the planned end.
			Till = DateTime.UtcNow.AddHours(4);
			StateHolder.Instance.Save.lastCrownChallengeDate = Till;
			LoadArgs(args);
			StateHolder.Instance.Save.CurrentChallenge = ToJson();
			StateHolder.Instance.SaveGame();
		}

		public static void TryInit() {
			var daysPassed = (DateTime.UtcNow - StateHolder.Instance.Save.lastCrownChallengeDate).TotalDays;
			var initDaysPassed = daysPassed >= 10;
			
			var lastLevel = StateHolder.Instance.Save.currentM3Puzzle;
			// The challenge is only offered when the saved level is strictly between 40 and 100 or
			// strictly between 140 and 200.
			var crownActivated = lastLevel > 40 && lastLevel < 100 || lastLevel > 140 && lastLevel < 200;

			print("try init crown challenge: days passed " + daysPassed + " level: " + (crownActivated ? "enabled" : "disabled"));

			if (initDaysPassed && crownActivated) {
				Instance.InitNew();
			}
		}

		public void Load(JsonChallenge challenge) {
			Till = challenge.TillDate;
			LoadArgs(challenge.Args);
			// A run saved with an end date already past is closed at once instead of shown.
			if (Till <= DateTime.UtcNow) ChallengeIsOver();
		}
	}

	public class JsonChallenge {
		public string Name;
		public DateTime TillDate;
		public JsonArgs Args;
	}

	public class CrownChallengeRulesItemsView : Items.Common.ItemsController<CrownChallengeRulesItemView> {
	}

	public class CrownChallengeRulesItemView : Items.Common.ItemController {
		public tk2dSprite Sprite;
		public Transform Pivot;

		public void Setup(int index) {
		}


	}

	/// <summary>
	/// Lists the three crown tiers, each with its own Boosters prefab, so Boosters needs at least
	/// three entries.
	/// </summary>
	public class CrownChallengeRulesView : SimpleView {
		public tk2dUIItem BgButton;
		public tk2dUIItem OkButton;
		public tk2dUIItem CloseButton;
		public CrownChallengeRulesItemsView ItemsView;

		public void Open() {
			gameObject.SetActive(true);
			Constants.ShakeScale(1f, transform);
			// Close handlers are added on each Open and removed in Close, so each Open should be
			// closed before the next one.
			BgButton.OnClick += Close;
			OkButton.OnClick += Close;
			CloseButton.OnClick += Close;

			ItemsView.Clear();
			for (int i = 0; i < 3; i++) {
				var crownChallengeRulesItemView = ItemsView.AddOne();
				crownChallengeRulesItemView.transform.ResetScale();
				Instantiate(CrownChallenge.Instance.Boosters[i], crownChallengeRulesItemView.Pivot);
				crownChallengeRulesItemView.Sprite.SetSprite("Crown" + (i + 1));
			}
		}

		public override void Close() {
			BgButton.OnClick -= Close;
			OkButton.OnClick -= Close;
			CloseButton.OnClick -= Close;
			Constants.ShowCloseAnimation(
				new List<AnimationBundle> {
					new FadeInAnimationBundle {Transform = transform},
					new ScaleAnimationBundle {Transform = transform, Scale = 0.8f}
				},
				() => gameObject.SetActive(false),
				0.45f);
		}
	}


	/// <summary>
	/// Shows only the tier just reached; won must be 1..3 to index Boosters and name
	/// Crown1..Crown3, and OnClickNext only calls it with such a value.
	/// </summary>
	public class NewCrownView : SimpleView {
		public tk2dUIItem BgButton;
		public tk2dUIItem OkButton;
		public tk2dUIItem CloseButton;
		public CrownChallengeRulesItemsView ItemsView;

		public void Open(int won) {
			gameObject.SetActive(true);
			Constants.ShakeScale(1f, transform);
			BgButton.OnClick += Close;
			OkButton.OnClick += Close;
			CloseButton.OnClick += Close;

			ItemsView.Clear();
			var i = won -1;
			var crownChallengeRulesItemView = ItemsView.AddOne();
			crownChallengeRulesItemView.transform.ResetScale();
			Instantiate(CrownChallenge.Instance.Boosters[i], crownChallengeRulesItemView.Pivot);
			crownChallengeRulesItemView.Sprite.SetSprite("Crown" + (i + 1));

		}

		public override void Close() {
			BgButton.OnClick -= Close;
			OkButton.OnClick -= Close;
			CloseButton.OnClick -= Close;
			Constants.ShowCloseAnimation(
				new List<AnimationBundle> {
					new FadeInAnimationBundle {Transform = transform},
					new ScaleAnimationBundle {Transform = transform, Scale = 0.8f}
				},
				() => {
				    gameObject.SetActive(false);
                    Views.Get<M3StartViewHandler>().Open();
				},
				0.45f);
		}
	}

	/// <summary>
	/// Base for the popups that OnEscape closes through one Close call.
	/// </summary>
	public abstract class SimpleView : MonoBehaviour {
		public abstract void Close();

	}
}
