/*
 * Android push contract that registers with a connection string and app identifier, optionally
 * tied to a member id, and unregisters with the same pair. It also raises events for received
 * notifications and completed registrations, and reports whether pushes are enabled.
 */
using NORRATEC.Mvvm.Interfaces.NorratecEventArgs;
using NORRATEC.Mvvm.Interfaces.Models;
using System;

namespace NORRATEC.Mvvm.Interfaces
{
	public interface IAndroidPushNotificationService
	{
        event EventHandler<PushNotificationReceivedArgs> RemoteNotificationReceived;
		event EventHandler<RegisteredForRemoteNotificationArgs> RegisteredForRemoteNotifications;
        bool IsPushNotificationsEnabled { get; }
		void RegisterForPushNotifications(string connectionString, string appIdentifer, long? memberId = null);
		void HandleRemoteNotification(AndroidPushNotification pushNotification);
		void UnregisterFromPushNotifications(string connectionString, string appIdentifier);
	}
}
