/*
 * Runs a timed challenge that starts every 14 days once the player is past puzzle 40. It stores
 * its state (wins, prize flags, end time, lives) as a JsonChallenge in the save's
 * CurrentChallenge3 slot. TryInit starts a run and Load restores one. In the tree scene the button
 * shows a countdown and opens the match-3 scene with the intent set to this class name. On the
 * victory screen's Next click, that intent counts a win, and Commit writes the state and saves.
 * Update ends the run when time expires, clearing the slot and recording the end date.
 */
using System;
using System.Collections.Generic;
using Assets.MeldeFen.Common.Utils;
using Assets.Scripts;
using Assets.Scripts.Domain;
using Assets.Scripts.Json;
using Assets.Scripts.Utils;
using Assets.Scripts.View;
using Assets.Scripts.View.M3;
using Assets.Scripts.View.VictoryViewBehaviour;
using Core;
using MeldeFen.TK2DEasyBinding.MonoView;
using DG.Tweening;
using Gamelogic.Extensions;
using Analytics;
using State;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace View.Challenge
{
	public class MountainChallenge : AbstractResourceSingleton<MountainChallenge>
	{
		public ChallengeButton button;
		public tk2dTextMesh timeText;
		public WinLevelsChallengeView winView;
		public AudioClip getCrownSound;

		/// <summary>
		/// UTC moment the current run ends; the countdown and the expiry check both read it.
		/// </summary>
		DateTime till;
		KeyListener _keyListener;

		private static int MaxWon { get { return 8; } }
		int _won;

		public bool gotPrize1;
		public bool gotPrize2;
		/// <summary>
		/// Win count saved by ResetWonToClosestBase so that RestoreWon can undo the reset.
		/// </summary>
		private int wonOnReset;
		private JsonChallenge jsonChallenge;

		void Awake()
		{
			// The button is shown and registered only in the tree scene; elsewhere it stays
			// hidden.
			if (SceneManager.GetActiveScene().name.Equals("TreeScene"))
			{
				button.gameObject.SetActive(true);
				TitleViewHandler.Instance.challengeButtons.AddInstance(button);
			}
			else
			{
				button.gameObject.SetActive(false);
			}

			winView.gameObject.SetActive(false);

			_keyListener = KeyListener.Instance;

			button.uiItem.OnClick += ButtonClick;
		}

		void ButtonClick()
		{
			if (Tree.TreeView.IsLocked) return;

			// The intent lets ClickNext in the match-3 scene tell that the finished level belongs
			// to this challenge.
			StateHolder.Instance.intent = GetType().Name;
			Fx.Fader.Instance.LoadScene("M3Scene");
		}

		void OnEnable()
		{
			_keyListener.EscapeButtonEvent += Escape;
			SimpleSingleton<M3VictoryViewBehavior>.Instance.M3VictoryClickNextEvent += ClickNext;
		}

		void OnDisable()
		{
			_keyListener.EscapeButtonEvent -= Escape;
			SimpleSingleton<M3VictoryViewBehavior>.Instance.M3VictoryClickNextEvent -= ClickNext;
		}

		void Escape(List<object> obj)
		{
			// Only in M3Scene is the mountain view looked up, as a sibling of the start view.
			// Escape returns to the tree only while that view is active and the start view is
			// hidden.
			var mountainView = !SceneManager.GetActiveScene().name.Equals("M3Scene") ? null : M3StartViewHandler.Instance.transform.parent.Find("M3MountainView").GetComponent<MountainView>();
			if (mountainView == null) return;
			if (mountainView.gameObject.activeSelf && !M3StartViewHandler.Instance.IsVisible)
			{
				obj.Add(mountainView);
				Fx.Fader.Instance.LoadScene("TreeScene");
			}
		}

		void Update()
		{
			if (button.gameObject.activeInHierarchy)
			{
				// The remaining time is truncated to whole seconds and floored at zero. For
				// example, 90 minutes left gives 5400, and a past end time gives 0.
				var seconds = Mathf.Clamp((int)(till - DateTime.UtcNow).TotalSeconds, 0, int.MaxValue);
				timeText.text = TimeFormat.Format(seconds);

				var win = _won >= MaxWon;

				// The challenge closes when time runs out; once all 8 wins are counted, only after
				// the second prize is taken.
				if (seconds <= 0 || win) 
				{
					if (seconds <= 0 || gotPrize2)
					{
						ChallengeIsOver();
					}
				}
			}
		}

		void ChallengeIsOver()
		{
			print("Challenge Is Over");
			if (winView.gameObject.activeSelf) winView.Close();
			// The button fades out and is deactivated when its tween is killed. The slot is
			// cleared and the end date recorded before saving. Deactivating this object then
			// unsubscribes its handlers through OnDisable.
			Constants.FancyFadeUp(button.transform, 1f, 1.5f).OnKill(() => button.gameObject.SetActive(false));
			SetChallengeValue(null);
			SetLastChallengeDate(till);
			StateHolder.Instance.SaveGame();

			gameObject.SetActive(false);
		}

		void ClickNext()
		{
			if (GetType().Name.Equals(StateHolder.Instance.intent))
			{
				IncWon();
				Commit();
			}
		}

		public void IncWon()
		{
			_won = Mathf.Clamp(_won + 1, 0, int.MaxValue);
		    GATracker.Instance.LogEvent("Balance", "MountainChallengeInc", M3Core.Instance.GetLevelLabel(), 1);
		}

        public void ResetWonToClosestBase()
		{
            print("RESET WON");
			wonOnReset = _won;
			// The count drops to the nearest base, 0 or 3. For example, 5 wins becomes 3 and 2
			// wins becomes 0.
			_won = _won < 3 ? 0 : 3;
			Commit();
		}

		public void RestoreWon()
		{
			_won = wonOnReset;
			Commit();
		}

		public void OpenWinView()
		{
			winView.OpenWithArgs(ToJson());
		}

		public void Commit()
		{
			SetChallengeValue(ToJson());
			StateHolder.Instance.SaveGame();
			UpdateText();
		}

		/// <summary>
		/// A missing key leaves TryGetValue's default (0 or false), so absent entries reset the
		/// field rather than keeping its old value.
		/// </summary>
		public void LoadArgs(JsonArgs args)
		{
			int n;
			args.ints.TryGetValue("won", out n);
			_won = n;
			bool b;
			args.flags.TryGetValue("gotPrize1", out b);
			gotPrize1 = b;
			args.flags.TryGetValue("gotPrize2", out b);
			gotPrize2 = b;
			UpdateText();
		}

		JsonArgs GetArgs()
		{
			// These collection initializers add entries to dictionaries that JsonArgs already
			// holds.
			return new JsonArgs
			{
				ints = { { "won", _won } },
				flags = { { "gotPrize1", gotPrize1 }, { "gotPrize2", gotPrize2 } }
			};
		}

		JsonChallenge ToJson()
		{
			// Lives and LastSpentLifeDate are read from the current slot, so writing a new value
			// carries them over.
			return new JsonChallenge
			{
				Name = GetType().Name,
				TillDate = till,
				Args = GetArgs(),
				lives = Lives,
				lastSpentLifeDate = LastSpentLifeDate
			};
		}

		void UpdateText()
		{
		}

		public void InitNew()
		{
			var j = new JsonArgs();
			j.ints["won"] = 0;
			// The last-challenge date is set to the end time at once. A run started at time T ends
			// at T+72h, and the next TryInit can start one from T+72h+14d.
			till = DateTime.UtcNow.AddHours(ChallengeDurationHours);
			SetLastChallengeDate(till);
			LoadArgs(j);
			SetChallengeValue(ToJson());
			StateHolder.Instance.SaveGame();
		}

		private static int ChallengeDurationHours { get { return 72; } }

		private static int ChallengeEveryDays { get { return 14; } }

		public static void TryInit()
		{
			var since = (DateTime.UtcNow - GetLastChallengeDate()).TotalDays;
		    var daysPassed = since >= ChallengeEveryDays;
			var levelUp = StateHolder.Instance.Save.currentM3Puzzle;
			// The level gate is strict: puzzle 41 is the first that qualifies.
			var levelEnabled = levelUp > 40;
			print("mountain challenge: days passed " + since + " level: " + (levelEnabled ? "enabled" : "disabled"));
			if (daysPassed && levelEnabled)
			{
				Instance.InitNew();
			}
		}

		public void Load(JsonChallenge challenge)
		{
			till = challenge.TillDate;
			LoadArgs(challenge.Args);
		}

		static void SetChallengeValue(JsonChallenge value)
		{
			StateHolder.Instance.Save.CurrentChallenge3 = value;
		}

		public static JsonChallenge ChallengeValue
		{
			get { return StateHolder.Instance.Save.CurrentChallenge3; }
		}

		static DateTime GetLastChallengeDate()
		{
			return StateHolder.Instance.Save.lastMountainChallengeDate;
		}

		public static void SetLastChallengeDate(DateTime till)
		{
			StateHolder.Instance.Save.lastMountainChallengeDate = till;
		}

		public static int NextPuzzle { get { return Instance._won + 1;} }

		public static int GetNextPuzzleNumber()
		{
			var puzzle = NextPuzzle;
			// Puzzle numbers past 3 shift down by 3. For example, 2 wins gives puzzle 3, 3 wins
			// gives 4 and then 1, and 8 wins gives 9 and then 6.
			puzzle = puzzle <= 3 ? puzzle : puzzle - 3;
			return puzzle;
		}

		public Texture[] mountainSprites;

		public const Constants.RemoteKeys RemoteKey = Constants.RemoteKeys.ENABLE_MOUNTAIN_CHALLENGE;

		public static int Lives
		{
			get
			{
				var save = StateHolder.Instance.Save;
				// Without a saved slot the count defaults to 5. The setter, by contrast, requires
				// the slot to exist.
				return save.CurrentChallenge3 == null ? 5 : save.CurrentChallenge3.lives;
			}
			set
			{
				StateHolder.Instance.Save.CurrentChallenge3.lives = value;
			}
		}

		public static DateTime LastSpentLifeDate
		{
			get
			{
				var challenge = StateHolder.Instance.Save.CurrentChallenge3;
				// Without a slot, this reports a life spent one minute ago.
				return challenge == null ? DateTime.UtcNow.AddMinutes(-1) : challenge.lastSpentLifeDate;
			}
		}
	}
}
