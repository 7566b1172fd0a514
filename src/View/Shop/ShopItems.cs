/*
 * Item list controller for ShopItem entries, with no members of its own.
 */
using Items.Common;
using UnityEngine;
using DG.Tweening;
using Gamelogic.Extensions;
using I2.Loc;
using View.M3.DLS;


namespace View.Shop
{
	public class ShopItems : ItemsController<ShopItem>
	{

	}
}
