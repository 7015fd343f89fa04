using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Enums;
using NORRATEC.Mvvm.NorratecEventArgs;
using NORRATEC.Mvvm.Models;
using System;
using System.Threading.Tasks;

namespace NORRATEC.Mvvm.Interfaces
{
	public interface IApplePushNotificationsService
	{
        /// <summary>
        /// Settable delegate, so assigning it replaces any handler already set.
        /// </summary>
        EventHandler<PushNotificationReceivedArgs> RemoteNotificationReceived { get; set; }
		EventHandler<RegisteredForRemoteNotificationArgs> RegisteredForRemoteNotifications { get; set; }
        bool IsPushNotificationsEnabled { get; }
        /// <summary>
        /// Takes a logger so that registration can record what it does.
        /// </summary>
        Task RegisterForPushNotificationsAsync(ILogger logger, long? memberId = null);
		Task UnregisterFromPushNotificationsAsync(object deviceToken, string connectionString, string appIdentifier, ILogger logger);
        /// <summary>
        /// Takes the device token as object so that the interface holds no platform type.
        /// </summary>
        Task HandleRegisteredForRemoteNotificationsAsync(object deviceToken, string connectionString, string appIdentifier, ILogger logger);
        void HandleRemoteNotification(ApplePushNotification pushNotification);
        /// <summary>
        /// Can return Unknown when the status cannot be decided.
        /// </summary>
        Task<PushNotificationAuthorizationStatus> GetNotificationAuthorizationStatusAsync();
        /// <summary>
        /// True means the user granted notification authorization.
        /// </summary>
        Task<bool> RequestAuthorizationAsync();
    }
}
