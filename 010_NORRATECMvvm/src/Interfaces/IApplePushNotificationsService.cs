/*
 * Apple push contract in which registration takes only a logger and an optional member id, while
 * the token-based steps take a device token, connection string, app identifier and logger. Callers
 * can also query or request notification authorization, and listen for received notifications and
 * completed registrations.
 */
using NORRATEC.Logging.Abstractions;
using NORRATEC.Mvvm.Interfaces.Enums;
using NORRATEC.Mvvm.Interfaces.NorratecEventArgs;
using NORRATEC.Mvvm.Interfaces.Models;
using System;
using System.Threading.Tasks;

namespace NORRATEC.Mvvm.Interfaces
{
	public interface IApplePushNotificationsService
	{
        event EventHandler<PushNotificationReceivedArgs> RemoteNotificationReceived;
		event EventHandler<RegisteredForRemoteNotificationArgs> RegisteredForRemoteNotifications;
        bool IsPushNotificationsEnabled { get; }
        Task RegisterForPushNotificationsAsync(ILogger logger, long? memberId = null);
		Task UnregisterFromPushNotificationsAsync(object deviceToken, string connectionString, string appIdentifier, ILogger logger);
        /// <summary>
        /// Takes the device token as an object, alongside the same connection string and app
        /// identifier that unregistration uses.
        /// </summary>
        Task HandleRegisteredForRemoteNotificationsAsync(object deviceToken, string connectionString, string appIdentifier, ILogger logger);
        void HandleRemoteNotification(ApplePushNotification pushNotification);
        Task<PushNotificationAuthorizationStatus> GetNotificationAuthorizationStatusAsync();
        Task<bool> RequestAuthorizationAsync();
    }
}
