using Gamelogic;

namespace View.M3
{
	/// <summary>
	/// Static fields model the out-of-pickaxes offer, with one shared instance like the other
	/// screens.
	/// </summary>
	public class M3OutOfPickaxesView
	{
		public static Field<bool> IsVisible;
		public static Method Click;
		public static Method Back;
		public static Field<string> Price;
    }
}
