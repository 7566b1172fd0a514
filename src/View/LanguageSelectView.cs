/*
 * Binding keys for the language picker, and one entry per language with its sprite and click
 * action.
 */
using System;

namespace View {
	public class LanguageSelectView {
		public static object IsVisible;
		public static object Languages;
		public static object Back;
	}

	public class LanguageItem {
		public string Sprite;
		public Action OnClick;
	}
}
