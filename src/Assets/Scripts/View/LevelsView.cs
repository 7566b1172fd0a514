using Assets.Scripts.View.Attribute;
using System;
using System.Linq.Expressions;
using MeldeFen.TK2DEasyBinding.MonoView;
using View;

namespace Assets.Scripts.View {
	/// <summary>
	/// The static fields name binding paths for the levels screen. Only the member expressions
	/// matter, not their values.
	/// </summary>
	public class LevelsView {
		public static object IsVisible;
		public static object Click;
		public static object Back;
		public static object PackName;
		public static object OpenShop;
		public static object Hints;
		public static object Coins;
		public static object IsShopCounterVisible;
		public static object ShopCounterText;
	}

	/// <summary>
	/// A row of the levels list: the level's number, whether it is done, and the click that plays it.
	/// </summary>
	public class LevelItem {
		public string Text;
		public bool IsDone;
		public Action OnClick;
	}
}
