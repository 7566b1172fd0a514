/*
 * Declares OfferData, which holds a price and a SKU id, and a view with one static, object-typed
 * IsVisible field.
 */
using MeldeFen.TK2DEasyBinding.MonoView;
using DG.Tweening;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Assets.Scripts.View
{
	public class OfferData
	{
		public float newDummyDollarPrice;
		public string skuId;
	}
	
	public class SpecialOfferView
	{
		public static object IsVisible;
	}
}
