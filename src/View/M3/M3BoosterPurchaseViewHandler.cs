/*
 * Sells one more unit of the named booster for Price coins and refreshes the start view's booster
 * counts. The key passed to Open picks the entry in save.Boosters that gets the unit.
 */
using System;
using System.Linq.Expressions;
using Assets.Scripts.View;
using Assets.Scripts.View.Attribute;

namespace View.M3
{
    /// <summary>
    /// A booster with none left: more of it for coins.
    /// </summary>
    [BindingValue("M3BoosterPurchaseView")]
    public class M3BoosterPurchaseViewHandler : MyViewHandler<M3BoosterPurchaseViewHandler>
    {
        public const int Price = 100;
        public const int Amount = 1;

        protected override Expression<Func<object>> propertyExpression
        {
            get { return () => M3BoosterPurchaseView.IsVisible; }
        }

        public void Open(string key)
        {
            base.Open();
            binding.SetText(() => M3BoosterPurchaseView.Price, Price.ToString());
            binding.SetText(() => M3BoosterPurchaseView.Amount, Amount.ToString());
            SetOnClick(() => M3BoosterPurchaseView.Click, () => BuyForCoins(Price, () =>
            {
                int count;
                // A key never bought leaves count at 0, so a first purchase stores 1; one already
                // at 2 becomes 3.
                save.Boosters.TryGetValue(key, out count);
                save.Boosters[key] = count + Amount;
                // The start view shows the stored counts, so it is redrawn after the change.
                Views.Get<M3StartViewHandler>().UpdateBoosters();
            }));
            SetOnClick(() => M3BoosterPurchaseView.Back, Close);
        }
    }
}
