namespace Assets.Scripts.View {
	/// <summary>
	/// The static fields name binding paths for the shop. Only the member expressions matter,
	/// not their values.
	/// </summary>
	public class ShopView {
		public static object IsVisible;
		public static object Back;
		public static object IsRemoveAdsNoteVisible;
	}
}
