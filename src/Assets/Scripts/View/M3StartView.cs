/*
 * Static fields, all typed object, named for the start view's visibility, two click actions with
 * their texts, back, text and price flags, button color, level name, targets, lives, boosters and
 * a view opener.
 */
using Gamelogic;

namespace Assets.Scripts.View
{
	public class M3StartView
	{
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
		public static object LevelName;
		public static object Targets;
		public static object AddLives;
		public static object RestoreLife;
		public static object Boosters;
		public static object OpenDSLView;
	}
}
