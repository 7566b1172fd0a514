/*
 * Currencies an apparel price can use, each with an explicit numeric value.
 */
using Tree;

namespace Tree.Apparel
{
    public enum ApparelPriceCurrency
    {
        Coins = 0,
        Hints = 1,
        MetaStars = 2,
    }
}
