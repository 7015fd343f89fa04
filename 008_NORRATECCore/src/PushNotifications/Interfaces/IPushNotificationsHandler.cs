using NORRATEC.Interfaces;
using System;
using System.Threading.Tasks;
using NORRATEC.Mvvm.Enums;
using NORRATEC.Mvvm.NorratecEventArgs;

namespace NORRATEC.Core.PushNotifications.Interfaces
{
    /// <summary>
    /// Platform push-notification contract: registering the device, authorization, and raising
    /// events when notifications are received or tapped.
    /// </summary>
    public interface IPushNotificationsHandler
    {
        EventHandler<PushNotificationReceivedArgs> PushNotificationReceived { get; set; }

        EventHandler<PushNotificationTappedArgs> PushNotificationTapped { get; set; }

        EventHandler<RegisteredForRemoteNotificationArgs> RegisteredForPushNotifications { get; set; }

        /// <summary>
        /// Must be called before registering, with the notification hub connection and the app
        /// identifier.
        /// </summary>
        void Initialize(string hubConnectionString, string appIdentifier);

        /// <summary>
        /// memberId may be null, for example when no member is logged in.
        /// </summary>
        Task RegisterForPushNotificationsAsync(long? memberId);

        Task UnregisterFromPushNotificationsAsync();

        void HandleReceivedPushNotification(IPushNotification pushNotification);

        /// <summary>
        /// Called once the platform hands over the device token, which the connection details then
        /// register.
        /// </summary>
        void HandleEnabledRemoteNotifications(object deviceToken, string connectionString, string appIdentifier);

        void OnRemoteNotificationReceived(PushNotificationReceivedArgs args);
         
        void OnRemoteNotificationTapped(PushNotificationTappedArgs args);

        Task<bool> RequestAuthorizationAsync();

        Task<bool> ArePushNotificationsEnabled();

        Task<PushNotificationAuthorizationStatus> GetNotificationAuthorizationStatusAsync();

        /// <summary>
        /// Clears notification tracking for the given member.
        /// </summary>
        Task ClearPushNotificationTracking(long memberId);
    }
}
