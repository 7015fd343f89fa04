using NORRATEC.Mvvm.NorratecEventArgs;
using NORRATEC.Mvvm.Models;
using System;

namespace NORRATEC.Mvvm.Interfaces
{
	public interface IAndroidPushNotificationService
	{
        /// <summary>
        /// Settable delegate rather than an event, so assigning it replaces every earlier handler.
        /// </summary>
        EventHandler<PushNotificationReceivedArgs> RemoteNotificationReceived { get; set; }
		EventHandler<RegisteredForRemoteNotificationArgs> RegisteredForRemoteNotifications { get; set; }
        bool IsPushNotificationsEnabled { get; }
		/// <summary>
		/// memberId is optional; null registers without a member.
		/// </summary>
		void RegisterForPushNotifications(string connectionString, string appIdentifer, long? memberId = null);
		void HandleRemoteNotification(AndroidPushNotification pushNotification);
		void UnregisterFromPushNotifications(string connectionString, string appIdentifier);
	}
}
