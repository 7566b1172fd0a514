/*
 * Serializable record pairing a sku string with a list of DLSProduct entries and an icon prefab
 * transform, which makes it editable as inspector data.
 */
using System;
using System.Collections.Generic;
using MeldeFen.TK2DEasyBinding.MonoView;
using DG.Tweening;
using View.M3.DLS;
using Soomla;
using UnityEngine;
using Boomlagoon.JSON;
using Gamelogic.Extensions;
using I2.Loc;
using JsonFx.Json;

namespace View.Shop
{
	[Serializable]
	public class ShopPrizeTuple
	{
		public string sku;
		public List<DLSProduct> products;
		public Transform iconPrefab;
	}
}
