/*
 * Binds the language picker: Open rebuilds the Languages list from LocalizationManager and gives
 * each item a click that sets the language. Back and the back button only close it.
 */
using System;
using System.Linq.Expressions;
using Assets.Scripts.View;
using Assets.Scripts.View.Attribute;
using I2.Loc;

namespace View
{
	/// <summary>
	/// The list of languages; a pick makes it the current language and goes back to the settings.
	/// </summary>
	[BindingValue("LanguageSelectView")]
	public class LanguageSelectViewHandler : MyViewHandler<LanguageSelectViewHandler>
	{
		protected override Expression<Func<object>> propertyExpression
		{
			get { return () => LanguageSelectView.IsVisible; }
		}

		public override bool OnBackButton()
		{
			Close();
			return true;
		}

		public override int ZOrder
		{
			get { return 1; }
		}

		public override void Open()
		{
			base.Open();

			binding.SetOnClick(() => LanguageSelectView.Back, Close);
			// The list is cleared first, so opening the view again does not repeat the languages.
			binding.Clear(() => LanguageSelectView.Languages);
			foreach (var language in LocalizationManager.GetAllLanguages())
			{
				// Each click handler captures its own copy, so every item sets the language it
				// shows.
				var picked = language;
				binding.AddItem(() => LanguageSelectView.Languages, new LanguageItem
				{
					Sprite = picked,
					OnClick = () =>
					{
						LocalizationManager.CurrentLanguage = picked;
						Close();
						Views.Get<SettingsViewHandler>().Open();
					}
				});
			}
		}
	}
}
