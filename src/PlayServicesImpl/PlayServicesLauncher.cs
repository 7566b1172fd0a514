/*
 * Adds a cloud-save opt-in button to the title screen's challenge button list while cloud save is
 * off, and removes it once cloud save is on. Start and every CloudSaveChangedEvent go through
 * TryInit, which reads the save flag and looks for an existing PlayServicesChallengeButton so that
 * at most one is added. Clicking the button starts game services, turns cloud save on and saves.
 */
using System.Collections.Generic;
using System.Linq;
using MeldeFen.TK2DEasyBinding.MonoBehaviour.Domain;
using MeldeFen.TK2DEasyBinding.MonoView;
using Gamelogic.Extensions;
using State;
using View;
using View.Challenge;
using View.M3.DLS;
using UnityEngine;

namespace PlayServicesImpl
{
	/// <summary>
	/// Marker subtype: the lookups match only this type, so the assigned prefab must be one for
	/// duplicate checks and removal to find it.
	/// </summary>
	public class PlayServicesChallengeButton : ChallengeButton
	{

	}

	public class PlayServicesLauncher : MonoBehaviour
	{
		public ChallengeButton button;

		void Start()
		{
			TryInit();
		}

		void OnEnable()
		{
			StateHolder.CloudSaveChangedEvent += OnCloudSaveChanged;
		}

		void OnDisable()
		{
			StateHolder.CloudSaveChangedEvent -= OnCloudSaveChanged;
		}

		void OnCloudSaveChanged()
		{
			TryInit();
		}

		void Init()
		{
			var newButton = TitleViewHandler.Instance.challengeButtons.AddInstance(Instantiate(button));
			newButton.uiItem.OnClick += Click;
			print(newButton.transform.localPosition);
		}

		void Click()
		{
			Platform.Platf.Inst.InitGameServices(true);
			StateHolder.Instance.SetCloudSaveEnabled(true);
			StateHolder.Instance.SaveGame();
		}

		public void TryInit()
		{
			if (!StateHolder.Instance.Save.IsCloudSaveEnabled)
			{
				var challengeButton = TitleViewHandler.Instance.challengeButtons.Items.FirstOrDefault(btn => btn is PlayServicesChallengeButton);
				if (challengeButton == null)
				{
					Init();
				}
			}
			else
			{
				Remove();
			}
		}

		void Remove()
		{
			var challengeButton = TitleViewHandler.Instance.challengeButtons.Items.FirstOrDefault(btn => btn is PlayServicesChallengeButton);
			if (challengeButton != null) TitleViewHandler.Instance.challengeButtons.Remove(challengeButton);
		}

		/// <summary>
		/// Editor-only debug toggle: pressing P removes the button if present and adds it
		/// otherwise, ignoring the cloud-save flag.
		/// </summary>
		void Update()
		{
			if(!Application.isEditor) return;

			if (Input.GetKeyDown(KeyCode.P))
			{
				var challengeButton = TitleViewHandler.Instance.challengeButtons.Items.FirstOrDefault(btn => btn is PlayServicesChallengeButton);

				if (challengeButton != null)
				{
					Remove();
				}
				else
				{
					Init();
				}
			}
		}
	}
}
