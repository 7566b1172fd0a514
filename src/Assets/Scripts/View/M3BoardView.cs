/*
 * Declares static object-typed fields on M3BoardView, so each field holds one value shared across
 * the whole program rather than one per instance.
 */
namespace Assets.Scripts.View
{
    public class M3BoardView
    {
        /// <summary>
        /// These fields are typed object, so callers must cast whatever they read back, and none is
        /// given a value here, so each starts as null until something assigns it.
        /// </summary>
        public static object IsVisible;
        public static object Click;
        public static object ClickText;
        public static object Click1;
        public static object Click1Text;
        public static object Back;
        public static object Text;
        public static object HasPriceText;
        public static object HasTextAndPrice;
        public static object ClickColor;
        public static object Has2Buttons;
        public static object OpenStartView;
        public static object OpenVictoryView;
        public static object OpenOutOfMovesView;
        public static object OpenTryAgainView;
        public static object IsUIVisible;
        public static object Steps;
        public static object Rainbow;
        public static object Targets;
        public static object Pickaxe;
        public static object PickaxeCount;
        public static object PickaxeSprite;
        public static object Pause;
        public static object HasTimeLimit;
    }
}
