/*
 * Static object fields for out-of-pickaxes view visibility, actions and price.
 */
using Gamelogic;

namespace View.M3
{
	public class M3OutOfPickaxesView
	{
		public static object IsVisible;
		public static object Click;
		public static object Back;
		public static object Price;
    }
}
