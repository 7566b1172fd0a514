/*
 * Static binding keys for the booster purchase view's visibility, buttons, price and amount.
 */
namespace View.M3 {
    public class M3BoosterPurchaseView {
        public static object IsVisible;
        public static object Click;

        public static object Back;
        public static object Price;
        public static object Amount;
    }
}
