using System;
using System.Linq.Expressions;
using Assets.Scripts.View.Attribute;
using Fx;

namespace Assets.Scripts.View {
	/// <summary>
	/// The screen of HopoverLevelsScene: the hints and coins of the save, the shop, and back to
	/// the title.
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
		}

		public void UpdateResourcesOnClose() {
			binding.SetText(() => LevelsView.Hints, save.hints.ToString());
			binding.SetText(() => LevelsView.Coins, save.coins.ToString());
		}

		private void Back() {
			Fader.Instance.LoadScene("TitleScene");
		}
	}
}
