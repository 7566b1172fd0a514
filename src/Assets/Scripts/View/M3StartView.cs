using Gamelogic;

namespace Assets.Scripts.View
{
	/// <summary>
	/// Static start-dialog model; Click and Click1 are the two buttons, and Has2Buttons decides
	/// whether the second one is shown.
	/// </summary>
	public class M3StartView
	{
		public static Field<bool> IsVisible;
		public static Method Click;
		public static Field<string> ClickText;
		public static Method Click1;
		public static Field<string> Click1Text;
		public static Method Back;
		public static Field<string> Text;
		public static Field<bool> HasPriceText;
		public static Field<bool> HasTextAndPrice;
		public static Field<string> ClickColor;
		public static Field<bool> Has2Buttons;
		public static Field<string> LevelName;
		public static Field<string> Targets;
		/// <summary>
		/// AddLives and RestoreLife support the case where the player has no lives left to start
		/// the level.
		/// </summary>
		public static Field<int> AddLives;
		public static Method RestoreLife;
		public static Property Boosters;
		public static Method OpenDSLView;
	}
}
