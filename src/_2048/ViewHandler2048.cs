/*
 * Runs the 2048 screen around Grid2048 events. Start builds eight progression items with reward
 * icons, and MoveDone shows the move count. Game over and the close button both open a message
 * whose confirm action pays the reward for ProgressionItem.HighestValue. That action then saves,
 * logs the result and loads TreeScene once the resource emitter finishes.
 */
using Analytics;
using Assets.Scripts.View;
using MeldeFen.TK2DEasyBinding.MonoView;
using Gamelogic.Extensions;
using I2.Loc;
using Json.Restless;
using State;
using Tree;
using UnityEngine;

namespace _2048
{
	public class ViewHandler2048 : MonoBehaviour
	{
		public tk2dUIItem closeButton;
		public ProgressionItems progressionItems;
		public Reward2048Object[] rewards;
		public TMPro.TextMeshPro movesText;

		private void OnEnable()
		{
			closeButton.OnClick += Close;
			// The Grid2048 events are static, so unsubscribing in OnDisable stops a disabled
			// handler from still being called.
			Grid2048.GameOverEvent += GameOver;
			Grid2048.MoveDoneEvent += MoveDone;
		}

		private void OnDisable()
		{
			closeButton.OnClick -= Close;
			Grid2048.GameOverEvent -= GameOver;
			Grid2048.MoveDoneEvent -= MoveDone;
		}

		private void MoveDone(int moves)
		{
			movesText.text = moves.ToString();
		}

		private void Start()
		{
			// rewards needs at least eight entries: item i gets Value i + 1 and reward i, and only
			// items 0 and 1 start active.
			for(int i = 0; i < 8; i++)
			{
				var pItem = progressionItems.AddOne();
				if(i <= 1)
				{
					pItem.SetActive();
				}

				pItem.Value = i + 1;

				var reward = rewards[i];
				pItem.amountText.text = reward.amount.ToString();
				var prefab = reward.GetPrefabByType();
				var prefabInst = Instantiate(prefab, pItem.rewardSprite.transform);
				prefabInst.scale = Vector3.one / 2;
				prefabInst.transform.ResetLocalPosition();
			}
			// Starting at 2 means a session with no progress pays rewards[1].
			ProgressionItem.HighestValue = 2;
		}

		private void GameOver()
		{
			AbstractMonoView<MessageViewHandler>.Instance.Open(new MessageViewParams
			{
				Text = LocalizationManager.GetTranslation("Sweets/game_over"),
				Values = new ButtonValues[]
				{
					new ButtonValues
					{
						action = GetRewardAndReturnToTree
					}
				},
				DoButton1OnClose = true
			});
		}

		private void Close()
		{
			AbstractMonoView<MessageViewHandler>.Instance.Open(new MessageViewParams
			{
				Text = LocalizationManager.GetTranslation("Sweets/finish_game"),
				Values = new ButtonValues[]
				{
					new ButtonValues
					{
						action = GetRewardAndReturnToTree
					},
					new ButtonValues
					{
						text = LocalizationManager.GetTranslation("no"),
						action = delegate { }
					}
				}
			});
		}

		private void GetRewardAndReturnToTree()
		{
			// HighestValue counts from 1 and the array from 0, so a value of 5 pays rewards[4].
			var reward = rewards[ProgressionItem.HighestValue - 1];
			var amountInt = reward.amount;
			var type = reward.type.ToString();
			// Saved before the scene change so the reward persists even if loading interrupts.
			if(reward.type == RewardType.Coins)
			{
				AbstractLazySingleton<StateHolder>.Instance.Save.coins += amountInt;
			}
			else
			{
				AbstractLazySingleton<StateHolder>.Instance.Save.AddHints(amountInt);
			}
			AbstractLazySingleton<StateHolder>.Instance.SaveGame();

			GATracker.Instance.LogEvent("MiniGame", "2048",
				AbstractLazySingleton<StateHolder>.Instance.Save.GetLevelLabel(), ProgressionItem.HighestValue);
			AbstractMonoView<View.MonoView.ResourceEmitterView>.Instance.EmitResources(new Vector3(0, 0, -10), new Vector3(800,-400, -10), type, amountInt, false, false, ()=> 
			{
				TreeView.LoadScene("TreeScene");					
			});
		}

		private void Update()
		{
			// In the editor only, pressing O runs the game over flow for testing.
			if(Application.isEditor && Input.GetKeyDown(KeyCode.O))
			{
				GameOver();
			}
		}
	}
}
