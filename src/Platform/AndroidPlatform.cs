using System;
using Assets.SimpleAndroidNotifications;
using Platform.SavedGame;
using State;
using UnityEngine;

namespace Platform {
	/// <summary>
	/// The device: cloud save through Play Games and local notifications.
	/// </summary>
	public class AndroidPlatform : AbstractPlatform {
		private readonly SavedGameHandler _savedGameHandler = new SavedGameHandler();
		private readonly SavedGameViewHandler _viewHandler = new SavedGameViewHandler();

		/// <summary>
		/// At the start the cloud save signs in again if it is on.
		/// </summary>
		public override void Init() {
			InitGameServicesAsk(true);
		}

		public override void InitGameServicesAsk(bool skipLoading = false) {
			_savedGameHandler.InitGameServicesAsk(_viewHandler, skipLoading);
		}

		public override void SaveGameInCloud() {
			_savedGameHandler.SaveGameInCloud();
		}

		public override int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = default(NotificationIcon)) {
			return NotificationManager.SendWithAppIcon(delay, title, message, smallIconColor, smallIcon);
		}

		public override void CancelAllNotifications() {
			NotificationManager.CancelAll();
		}
	}
}
