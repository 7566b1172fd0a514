using System;
using System.Linq.Expressions;
using Assets.Scripts;
using Assets.Scripts.Domain;
using Assets.Scripts.View;
using Assets.Scripts.View.Attribute;
using Audio;
using I2.Loc;
using Platform;
using State;

namespace View
{
	/// <summary>
	/// The settings screen: sound and music, the language list, reset progress, and back to the
	/// title.
	/// </summary>
	[BindingValue("SettingsView")]
	public class SettingsViewHandler : MyViewHandler<SettingsViewHandler>
	{
		protected override Expression<Func<object>> propertyExpression
		{
			get { return () => SettingsView.IsVisible; }
		}

		public override bool OnBackButton()
		{
			Back();
			return true;
		}

		public override void Open()
		{
			base.Open();

			Constants.SetupSoundButtonsBinding();
			Constants.UpdateSoundButtonsView();

			binding.SetSprite(() => SettingsView.LanguageSprite, LocalizationManager.CurrentLanguage);
			binding.SetOnClick(() => SettingsView.Back, Back);
			binding.SetOnClick(() => SettingsView.LanguageButton, () => Views.Get<LanguageSelectViewHandler>().Open());
			binding.SetOnClick(() => SettingsView.ResetGameProgress, ResetGameProgress);
			binding.SetOnClick(() => SettingsView.ToggleCloudSave, ToggleCloudSave);
			binding.SetOnClick(() => SettingsView.ToggleNotifications, ToggleNotifications);
			UpdateCloudSaveTexts();
		}

		/// <summary>
		/// The cloud save on or off; turning it on asks for consent once, then signs in.
		/// </summary>
		private void ToggleCloudSave()
		{
			var save = StateHolder.Instance.Save;
			save.IsCloudSaveEnabled = !save.IsCloudSaveEnabled;
			StateHolder.Instance.SaveGame();
			Platf.Inst.InitGameServicesAsk();
			UpdateCloudSaveTexts();
		}

		private void ToggleNotifications()
		{
			var save = StateHolder.Instance.Save;
			save.isNotificationsOff = !save.isNotificationsOff;
			StateHolder.Instance.SaveGame();
			StateHolder.Instance.UpdateLocalNotification();
			UpdateCloudSaveTexts();
		}

		/// <summary>
		/// The switches' texts, and what the cloud copy last read holds.
		/// </summary>
		public static void UpdateCloudSaveTexts()
		{
			var save = StateHolder.Instance.Save;
			var cloud = SavedGameViewHandler.LoadedSave;
			binding.SetText(() => SettingsView.CloudSaveButtonText, ScriptLocalization.Get(save.IsCloudSaveEnabled ? "on" : "off"));
			binding.SetText(() => SettingsView.NotificationsButtonText, ScriptLocalization.Get(save.isNotificationsOff ? "off" : "on"));
			binding.SetText(() => SettingsView.CloudSaveDate, cloud == null ? "" : cloud.cloudTimestamp.ToString("g"));
			binding.SetText(() => SettingsView.CloudSaveHopover, cloud == null ? "" : cloud.completed.Count.ToString());
			binding.SetText(() => SettingsView.CloudSaveM3, cloud == null ? "" : cloud.currentM3Puzzle.ToString());
		}

		private void Back()
		{
			Constants.FlashBlack(() =>
			{
				Close();
				Views.Get<TitleViewHandler>().Open();
			}, 0.2f);
		}

		/// <summary>
		/// A new save takes the old one's place; its version counts on from the old one.
		/// </summary>
		private static void ResetGameProgress()
		{
			var state = StateHolder.Instance;
			state.Save = new JsonSave {Version = state.Save.Version};
			state.SaveGame();
			AudioManager.Instance.EnableMusic(true);
			AudioManager.Instance.EnableFx(true);
			Constants.UpdateSoundButtonsView();
		}
	}
}
