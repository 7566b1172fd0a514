using Assets.Scripts.View.M3;
using Gamelogic;
using Gamelogic.Extensions;
using JsonFx.Json;
using State;

namespace Assets.Scripts.View
{
	/// <summary>
	/// Static fields and methods make up the out-of-moves screen model, so a single instance of the
	/// screen is shared by every caller.
	/// </summary>
	public class M3OutOfMovesView
	{
		public static Field<bool> IsVisible;
		public static Method Click;
		public static Method Back;
		public static Field<string> Targets;
		public static Field<string> Price;
		/// <summary>
		/// Title is a flag rather than text; the screen shows one of two fixed titles.
		/// </summary>
		public static Field<bool> Title;
		public static Field<bool> IsOutOfTime;
	}
}
