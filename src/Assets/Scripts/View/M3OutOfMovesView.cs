/*
 * Static fields, all typed object, named for the out-of-moves view's visibility, actions, targets,
 * price, title and out-of-time state.
 */
using Gamelogic;
using Gamelogic.Extensions;
using JsonFx.Json;
using State;

namespace Assets.Scripts.View
{
	public class M3OutOfMovesView
	{
		public static object IsVisible;
		public static object Click;
		public static object Back;
		public static object Targets;
		public static object Price;
		public static object Title;
		public static object IsOutOfTime;
	}
}
