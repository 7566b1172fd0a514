/*
 * Lazily creates one shared platform on first access: the editor variant inside the editor, the
 * Android one otherwise. InstSpecific casts it and yields null on a type mismatch.
 */
using UnityEngine;

namespace Platform {
	public class Platf {
		private static AbstractPlatform _inst;

		public static AbstractPlatform Inst {
			get {
				if (_inst == null) {
					if (Application.isEditor)
						_inst = new WinEditorPlatform();
					else
						_inst = new AndroidPlatform();
				}
				return _inst;
			}
		}

		public static T InstSpecific<T>() where T : AbstractPlatform {
			return Inst as T;
		}

		public Platf() {
		}
	}
}
