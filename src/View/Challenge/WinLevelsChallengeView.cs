/*
 * Shows a levels-won challenge with a track of nick slots, chests at the ChestLevels milestones, a
 * growing pancake stack and a moving marker. OpenWithArgs builds the track from the "won" count
 * and animates progress and pancakes from the previous count to the new one. It arms the tap area
 * when a milestone is hit exactly. Tapping or closing then runs TapToOpen in two stages: first the
 * chest flies out and its prize appears in the reward view, then the prize fades and the view
 * closes. The locked flag blocks taps and closes while the chest animates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Analytics;
using MeldeFen.TK2DEasyBinding.MonoView;
using DG.Tweening;
using I2.Loc;
using View.M3.DLS;
using Assets.Scripts;
using Assets.Scripts.View.Map;
using Assets.TK2DEasyBinding.Extensions;
using Game;
using Gamelogic.Extensions;
using Tree.Code;
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;
using Assets.Scripts.Common;
using Assets.Scripts.Model.Messages;

namespace View.Challenge
{
	public class NickItem : Items.Common.ItemController
	{
	}

	public class NickItems : Items.Common.ItemsController<NickItem>
	{
	}

	public class PancakeItem : Items.Common.ItemController
	{
	}

	public class PancakeItems : Items.Common.ItemsController<PancakeItem>
	{
	}

	public class WinLevelsChallengeView : AbstractChallengeRulesView
	{
		public NickItems nicks;
		public ChestSlotItems chests;
		public tk2dUIProgressBar progressBar;
		public tk2dTextMesh textMesh;
		public tk2dUIItem tapToOpenView;
		/// <summary>
		/// Win counts that each earn a chest. The last value sets the number of nick slots and the
		/// progress denominator. prizes and toppings are indexed in parallel with this array.
		/// </summary>
		public static readonly int[] ChestLevels = { 2, 10, 20 };
		[FormerlySerializedAs("Prizes")]
		public List<DLSProduct> prizes;
		public PancakeItems pancakeItems;
		public Transform marker;
		public Transform rulesView;
		public List<Transform> toppings;

		private bool IsLastChest
		{
			get { return currentChest == (ChestLevels.Length - 1); }
		}

		/// <summary>
		/// True while the chest animation runs, so TapToOpen and Close ignore input until the prize
		/// is placed.
		/// </summary>
		private bool locked;

		/// <summary>
		/// Index of the chest reached exactly this time. Only OpenWithArgs sets it.
		/// </summary>
		private int currentChest;

		private Action doBeforeClose;

		public AudioClip SavedBlackieSound;

		bool gotReward;

		protected override void InitContent()
		{
		}

		private void OnEnable()
		{
			tapToOpenView.OnClick += TapToOpen;
		}

		private void OnDisable()
		{
			tapToOpenView.OnClick -= TapToOpen;
		}

		/// <summary>
		/// Prize instance shown once the chest opens. While it is null, TapToOpen runs its first
		/// stage.
		/// </summary>
		DLSProduct product;
		/// <summary>
		/// Last value passed to SetProgress; the DOTween getter reads it as the tween's start.
		/// </summary>
		float progress = 0;
		int testValue = 0;
		/// <summary>
		/// Topping on the newest pancake; each SetPancakes call destroys it first.
		/// </summary>
		private Transform topping;


		private void TapToOpen()
		{
			if (locked) return;

			var rewardView = AbstractMonoView<Assets.Scripts.View.M3BoardViewHandler>.Instance.transform.parent
				.Find("RewardView").GetComponent<FloorClearedView>();

			// Second stage: the prize is already shown, so this tap collects it and closes.
			if (product != null)
			{
				tapToOpenView.gameObject.SetActive(false);
				locked = false;

				if (IsLastChest)
				{
					// Runs on the next Close after the last chest. It clears itself first, so the
					// message's Close callback reaches base.Close.
					doBeforeClose = () =>
					{
						doBeforeClose = null;

						AbstractMonoView<Assets.Scripts.View.MessageViewHandler>.Instance.Open(
							LocalizationManager.GetTranslation("event_is_over"),
							() =>
							{
								this.Close();
							}, false, false);
					};
				}

				// Once the prize fades, Close finds the tap area hidden. For the last chest it
				// runs doBeforeClose, otherwise it closes.
				Constants.FancyFadeUp(product.transform, 0f, 1f).OnKill(() =>
				{
					Destroy(product.gameObject);

					rewardView.Close();

					Close();
				});

				return;
			}


			locked = true;

			var chestTransform = chests.Items[currentChest].transform.Find("Center/Chest/Bg");

			// Keeps only this view's z, then shifts 3 back and 150 down, so the chest flies to x
			// 0, y -150 at its own z.
			var target = Vector3.Scale(transform.position, Vector3.forward)
			             + Vector3.back * 3f + Vector3.down*150;
			target.z = chestTransform.position.z;


			print("HERE");
			DOTween.Sequence()
				.Append(chestTransform.DOScale(1.5f, 1.5f))
				.Join(chestTransform.DOMove(target, 1.5f))
				.AppendCallback(() =>
				{
					Constants.FancyFadeUp(chestTransform, 0f, 1f).OnKill(() =>
					{
						DOTween.Sequence()
							.AppendCallback(() =>
							{
								rewardView.Open(true);
								// The prize appears 20 units in front of the chest's end point.
								// Unlocking here lets the next tap reach the second stage.
								product = FloorClearedView.AcquirePrize(prizes[currentChest], target + Vector3.back * 20f);
								locked = false;
								tapToOpenView.transform.SetLocalZ(-2f);

								GATracker.Instance.LogEvent("Balance", "LevelsChallengeReward", M3Core.Instance.GetLevelLabel(), currentChest);
							});
					});
				});
		}

		public void OpenWithArgs(JsonChallenge json)
		{
			product = null;
			locked = false;
			tapToOpenView.gameObject.SetActive(false);


			// One nick slot per win up to the last milestone, which is 20 here.
			var lastChest = ChestLevels.Last();
			nicks.Clear();
			for (var i = 0; i < lastChest; i++)
				nicks.AddOne();

			chests.Clear();
			for (var i = 0; i < ChestLevels.Length; i++)
			{
				var chest = chests.AddOne();
				chest.textMesh.text = ChestLevels[i].ToString();
				
				chest.gameObject.SetActive(false);
				chest.Init(chests, prizes[i]);
			}


			var levelsWon = json.Args.ints["won"];
			var showRulesView = json.Args.flags.Keys.Contains("rulesView");

			rulesView.gameObject.SetActive(showRulesView);

			print("WON = "+levelsWon);
			// The bar starts at the previous count and tweens after 1 s. With won 10 it goes from
			// 9/20 = 0.45 to 0.5.
			var startProgress = (levelsWon-1) / (float) lastChest;
			SetProgress(startProgress);
			
			Open();
			
			SetPancakes(levelsWon-1);

			DOTween.To(() => progress, SetProgress, levelsWon / (float) lastChest, 1f)
				.SetDelay(1f);

			// When this fires, the loop below has already set currentChest and the tap area, and
			// SetPancakes reads both to add a topping.
			DOTween.Sequence()
				.SetDelay(1f)
				.AppendCallback(() =>
				{
					SetPancakes(levelsWon, true);
				});

			textMesh.text = levelsWon.ToString();
			Constants.ShakeScale(1f, textMesh.transform);

			for (var i = 0; i < ChestLevels.Length; i++)
			{
				var level = ChestLevels[i];
				var chest = chests.Items[i];

				chest.gameObject.SetActive(true);
				// Each chest sits above its milestone's nick, 33 left and 100 up, plus up to 16
				// more left in proportion to level/20. For example, level 10 adds -8.
				chest.transform.position = nicks.Items[level - 1].transform.position
				                           + Vector3.right * -33f + Vector3.up * 100f
				                           + Vector3.right * Mathf.Lerp(0, -16, level / (float) ChestLevels.Last());

				if (levelsWon > level)
					chest.transform.Find("Center/Chest").gameObject.SetActive(false);

				// With the rules view shown, a reached chest is hidden and not armed for opening.
				if (levelsWon == level)
				{
					if (showRulesView)
					{
						chest.transform.Find("Center/Chest").gameObject.SetActive(false);
					}
					else
					{
						currentChest = i;
						tapToOpenView.gameObject.SetActive(true);
					}
				}
			}
		}

		private void SetPancakes(int levelsWon, bool animateLast = false)
		{
			if (topping != null)
				Destroy(topping.gameObject);
			
			// A smaller count rebuilds the stack from empty. Otherwise only pancakes from the
			// current count up to levelsWon are added.
			if (levelsWon < pancakeItems.Items.Count)
				pancakeItems.Clear();

			for (var i = pancakeItems.Items.Count; i < levelsWon; i++)
			{
				var item = pancakeItems.AddOne();
				item.transform.localPosition +=
					Vector3.back * (1 + i) / 10f + Vector3.right * Random.Range(-10f, 10f);

				var sprite = item.GetComponentInChildren<tk2dSprite>();
				// Integer Random.Range excludes its maximum, so this picks Pancake1 to Pancake5.
				sprite.SetSprite("Pancake" + Random.Range(1, 6));

				if (animateLast && i == levelsWon - 1)
				{
					var tween = Constants.ShakeScale(1, sprite.transform);
					
					AudioManager.Instance.PlayOneShot(SavedBlackieSound, 1f);

					if (tapToOpenView.gameObject.activeSelf)
					{
						tween.OnComplete(() =>
						{
							topping = Instantiate(toppings[currentChest], sprite.transform.parent);
							Constants.ShakeScale(1, topping);
						});
					}
				}
			}
		}

		private void SetProgress(float barValue)
		{
			print("set progress: "+progressBar.Value);
			
			//i have no idea wtf happens with tk2dClippedSprite
			if (progressBar.Value == 0.5f)
			{
				progressBar.Value = 0;
				return;
			}
			
			var bar = progressBar.clippedSpriteBar;

			progress = barValue;

			// Maps 0..1 onto 0.04..0.97 of the sprite, so 0.5 gives 0.505. Shifting the clip rect
			// down by 1 - fill leaves that fraction visible.
			var fillValue = 0.93f * barValue + 0.04f;
			print("clip value: "+fillValue);
			var rect = new Rect(0, -(1-fillValue), 1, 1);
		
			
			bar.ClipRect = rect;
			bar.Build();
			// The marker rises with the fill in scaled pixels, and its x uses the same 0 to -16
			// lerp as the chest offsets.
			var posY = fillValue*bar.GetSourcePixelSize().y * bar.scale.y;
			
			marker.SetLocalY(posY);
			
			marker.SetLocalX(Mathf.Lerp(0,-16, fillValue));
		}

		private void Update()
		{
			// Editor-only stepping: each Space press shows one more win from testValue.
			if(Application.isEditor && gameObject.activeSelf &&  Input.GetKeyDown(KeyCode.Space))
			{
				SetProgress(testValue / (float) ChestLevels.Last());
				SetPancakes(testValue, false);
				testValue++;
			}
		}

		public override void Close()
		{
			if (locked) return;

			// While a chest is armed, closing runs the tap stage instead of closing.
			if (tapToOpenView.gameObject.activeSelf)
			{
				TapToOpen();
				return;
			}

			if (doBeforeClose != null)
			{
				doBeforeClose();
				return;
			}

			base.Close();
		}
	}
}
