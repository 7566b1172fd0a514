using System;
using Items.Common;

namespace View.Shop
{
	/// <summary>
	/// A row of the shop: the pack's sku on its label, bought by a click.
	/// </summary>
	public class ShopItem : ItemController
	{
		public void Init(ShopPrizeTuple prize, Action<ShopPrizeTuple> onClick)
		{
			GetComponentInChildren<tk2dTextMesh>().text = prize.sku;
			GetComponentInChildren<tk2dUIItem>().OnClick += () => onClick(prize);
		}
	}
}
