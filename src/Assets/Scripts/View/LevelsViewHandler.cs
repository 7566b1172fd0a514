using System;
using System.Linq.Expressions;
using Assets.Scripts.View.Attribute;
using Fx;
using State;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.View {
	/// <summary>
	/// The screen of HopoverLevelsScene: the levels of the index, each marked when completed and
	/// played by a click; the hints and coins of the save, the shop, and back to the title.
	/// </summary>
	[BindingValue("LevelsView")]
	public class LevelsViewHandler : MyViewHandler<LevelsViewHandler>, IShopViewBehaviour {
		protected override Expression<Func<object>> propertyExpression {
			get { return () => LevelsView.IsVisible; }
		}

		void Start() {
			Open();
		}

		public override bool OnBackButton() {
			Back();
			return true;
		}

		public override void Open() {
			base.Open();
			UpdateResourcesOnClose();
			binding.SetOnClick(() => LevelsView.Back, Back);
			binding.SetOnClick(() => LevelsView.OpenShop, () => Views.Get<ShopViewHandler>().Open(this));
			binding.Clear(() => LevelsView.Click);
			for (var level = 1; level <= StateHolder.Instance.Index.GetStarsNumber(); level++) {
				var levelNumber = level;
				binding.AddItem(() => LevelsView.Click, new LevelItem {
					Text = levelNumber.ToString(),
					IsDone = save.completed.Contains("level" + levelNumber + "_1"),
					OnClick = () => Play(levelNumber)
				});
			}
		}

		public void UpdateResourcesOnClose() {
			binding.SetText(() => LevelsView.Hints, save.hints.ToString());
			binding.SetText(() => LevelsView.Coins, save.coins.ToString());
		}

		private static void Play(int levelNumber) {
			Fader.Instance.FadeIn(() => {
				Settings.Instance.levelNumber = levelNumber;
				SceneManager.LoadScene("HopoverScene");
			}, 0.5f);
		}

		private void Back() {
			Fader.Instance.LoadScene("TitleScene");
		}
	}
}
