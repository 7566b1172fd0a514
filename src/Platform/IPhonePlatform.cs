/*
 * Platform variant that keeps every default no-op from the base.
 */
using UnityEngine;
using Assets.SimpleAndroidNotifications;

namespace Platform {
	public class IPhonePlatform : AbstractPlatform {

		public IPhonePlatform() : base() {
		}

	}
}
