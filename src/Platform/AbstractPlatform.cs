using UnityEngine;
using System;
using Assets.SimpleAndroidNotifications;

namespace Platform {
	/// <summary>
	/// Every member is a no-op default, so subclasses override only what their platform supports.
	/// </summary>
	public abstract class AbstractPlatform {
		protected AbstractPlatform() {

		}

		/// <summary>
		/// Init
		/// </summary>
		public virtual void Init() {

		}

		public virtual void InitGameServicesAsk(bool skipLoading = false) {

		}

		public virtual void SaveGameInCloud() {

		}

		public virtual void TrackGameEvent(string eventId, int value) {

		}

		/// <summary>
		/// Отправляет пуш уведомление с иконкой приложения. Используется Simple Android Notifications
		/// </summary>
		/// <param name="smallIconColor">Цвет иконки нотификации</param>
		public virtual int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = default(NotificationIcon)) {
			// This default schedules nothing and returns -1.
			return -1;
		}

		/// <summary>
		/// Удаляет все оповещения. Используется Simple Android Notifications
		/// </summary>
		public virtual void CancelAllNotifications() {

		}

		/// <summary>
		/// Обновить прилавок магазина
		/// </summary>
		public virtual void UpdateShopView() {

		}

		/// <summary>
		/// Open by Android Notification
		/// </summary>
		public virtual long IsOpenByNotification() {
			// This default always reports 0.
			return 0;
		}

		public virtual void ApplyDevSettings() {

		}
	}
}
