/*
 * Stores an apparel's unlock level, price and price currency. It maps that currency to the
 * matching sprite on the shared ResourceEmitterView instance, and to the scale that sprite should
 * be drawn at.
 */
using System;
using tk2dRuntime.TileMap;
using UnityEngine;
using Debug = System.Diagnostics.Debug;

namespace Tree.Apparel
{
    public class ApparelData : MonoBehaviour
    {
        public int availableOnLevel;
        public int price;
        public ApparelPriceCurrency currency;
		
        public tk2dBaseSprite GetPrefabByType()
        {
            switch (this.currency)
            {
                case ApparelPriceCurrency.Coins:
                    return View.MonoView.ResourceEmitterView.Instance.CoinSprite;
                case ApparelPriceCurrency.Hints:
                    return View.MonoView.ResourceEmitterView.Instance.HintSprite;
                case ApparelPriceCurrency.MetaStars:
                    return View.MonoView.ResourceEmitterView.Instance.MetaStarSprite;
                default:
                    // Any currency other than Coins, Hints or MetaStars throws here instead of
                    // returning a sprite.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public Vector3 GetScaleByType()
        {
            // MetaStars sprites are scaled to 0.3, and every other currency falls through to 0.4.
            if (currency == ApparelPriceCurrency.MetaStars)
            {
                return Vector3.one*0.3f;
            }
            return Vector3.one*0.4f;
        }
    }
}
