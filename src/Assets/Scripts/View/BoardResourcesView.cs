/*
 * Static fields serve as binding keys in BoardResourcesViewHandler's expressions; nothing here
 * assigns them.
 */
namespace Assets.Scripts.View
{
	public class BoardResourcesView
	{
		public static object IsVisible;
		public static object Sprite;
		public static object Amount;
	}
}
