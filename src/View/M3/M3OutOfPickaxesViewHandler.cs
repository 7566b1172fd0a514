/*
 * Sells one pickaxe for Price coins through BuyForCoins and then refreshes the pickaxe count on
 * the board view.
 */
using System;
using System.Linq.Expressions;
using Assets.Scripts.View;
using Assets.Scripts.View.Attribute;

namespace View.M3
{
    /// <summary>
    /// No pickaxe left: one more for coins.
    /// </summary>
    [BindingValue("M3OutOfPickaxesView")]
    public class M3OutOfPickaxesViewHandler : MyViewHandler<M3OutOfPickaxesViewHandler>
    {
        public const int Price = 100;

        protected override Expression<Func<object>> propertyExpression
        {
            get { return () => M3OutOfPickaxesView.IsVisible; }
        }

        public override void Open()
        {
            base.Open();
            // The shown price comes from the same constant passed to BuyForCoins, so text and
            // charge agree.
            binding.SetText(() => M3OutOfPickaxesView.Price, Price.ToString());
            SetOnClick(() => M3OutOfPickaxesView.Click, () => BuyForCoins(Price, () =>
            {
                // Each purchase adds exactly one pickaxe to the save.
                save.pickaxes++;
                Views.Get<M3BoardViewHandler>().UpdatePickaxeCount();
            }));
            SetOnClick(() => M3OutOfPickaxesView.Back, Close);
        }
    }
}
