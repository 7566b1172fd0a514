using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Assets.Scripts.View.Attribute;
using I2.Loc;
using State;
using Store;
using View.Shop;

namespace Assets.Scripts.View {
	/// <summary>
	/// The shop: a row for each pack, bought from the app store by its sku. A paid pack grants its
	/// products and counts as a purchase; on close the opener refreshes its resources.
	/// </summary>
	[BindingValue("ShopView")]
	public class ShopViewHandler : MyViewHandler<ShopViewHandler> {
		public ShopItems Items;
		public List<ShopPrizeTuple> Prizes;

		private IShopViewBehaviour _behaviour;

		protected override Expression<Func<object>> propertyExpression {
			get { return () => ShopView.IsVisible; }
		}

		public override int ZOrder {
			get { return 1; }
		}

		public override bool OnBackButton() {
			Close();
			return true;
		}

		public void Open(IShopViewBehaviour behaviour) {
			_behaviour = behaviour;
			base.Open();
			binding.SetOnClick(() => ShopView.Back, Close);
			Items.Clear();
			foreach (var prize in Prizes) {
				Items.AddOne().Init(prize, Buy);
			}
			Platform.Platf.Inst.UpdateShopView();
		}

		public override void Close() {
			base.Close();
			_behaviour.UpdateResourcesOnClose();
		}

		public void EnableRemoveAdsNote() {
			binding.SetVisible(() => ShopView.IsRemoveAdsNoteVisible, true);
		}

		private static void Buy(ShopPrizeTuple prize) {
			AppStore.Buy(prize.sku, paid => {
				if (!paid) {
					Views.Get<MessageViewHandler>().Open(ScriptLocalization.Get("purchase_failed"), () => { });
					return;
				}
				prize.products.ForEach(product => product.Aquire());
				save.purchases++;
				StateHolder.Instance.SaveGame();
			});
		}
	}
}
