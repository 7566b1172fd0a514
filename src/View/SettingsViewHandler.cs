using System;
using System.Linq.Expressions;
using Assets.Scripts;
using Assets.Scripts.Domain;
using Assets.Scripts.View;
using Assets.Scripts.View.Attribute;
using Audio;
using I2.Loc;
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
