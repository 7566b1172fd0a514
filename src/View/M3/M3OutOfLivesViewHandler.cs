/*
 * Sells lives for Price coins through BuyForCoins and then refreshes the lives on the start view.
 */
using System;
using System.Linq.Expressions;
using Assets.Scripts.View;
using Assets.Scripts.View.Attribute;

namespace View.M3
{
    /// <summary>
    /// No life left: a full set of lives for coins.
    /// </summary>
    [BindingValue("M3OutOfLivesView")]
    public class M3OutOfLivesViewHandler : MyViewHandler<M3OutOfLivesViewHandler>
    {
        public const int Price = 100;
        public const int Lives = 5;

        protected override Expression<Func<object>> propertyExpression
        {
            get { return () => M3OutOfLivesView.IsVisible; }
        }

        public override void Open()
        {
            base.Open();
            SetOnClick(() => M3OutOfLivesView.Click, () => BuyForCoins(Price, () =>
            {
                // Lives are added to what is left, not set: 0 becomes 5, and 2 would become 7.
                save.lives += Lives;
                Views.Get<M3StartViewHandler>().UpdateLives();
            }));
            SetOnClick(() => M3OutOfLivesView.Back, Close);
        }
    }
}
