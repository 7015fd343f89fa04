/*
 * Contract for platform push notification handling. It covers setup with a hub connection string
 * and app identifier, registering and unregistering, and asking for or checking authorization. It
 * also raises events for received notifications, tapped notifications and completed registrations.
 */
using NORRATEC.Interfaces;
using System;
using System.Threading;
using System.Threading.Tasks;
using NORRATEC.Mvvm.Interfaces.Enums;
using NORRATEC.Mvvm.Interfaces.NorratecEventArgs;

namespace NORRATEC.Mvvm.Interfaces
{
    public interface IPushNotificationsHandler
    {
        event EventHandler<PushNotificationReceivedArgs> PushNotificationReceived;

        event EventHandler<PushNotificationTappedArgs> PushNotificationTapped;

        event EventHandler<RegisteredForRemoteNotificationArgs> RegisteredForPushNotifications;

        void Initialize(string hubConnectionString, string appIdentifier);

        /// <summary>
        /// memberId is nullable, so registration can be called without a member.
        /// </summary>
        Task RegisterForPushNotificationsAsync(long? memberId);

        Task UnregisterFromPushNotificationsAsync();

        void HandleReceivedPushNotification(IPushNotification pushNotification);

        void HandleEnabledRemoteNotifications(object deviceToken, string connectionString, string appIdentifier);

        void OnRemoteNotificationReceived(PushNotificationReceivedArgs args);
         
        void OnRemoteNotificationTapped(PushNotificationTappedArgs args);

        Task<bool> RequestAuthorizationAsync();

        Task<bool> ArePushNotificationsEnabledAsync();

        /// <summary>
        /// Unlike the two bool queries above, this returns the full authorization status value.
        /// </summary>
        Task<PushNotificationAuthorizationStatus> GetNotificationAuthorizationStatusAsync();

        /// <summary>
        /// The only member that takes a CancellationToken, so callers can stop the clearing before
        /// it finishes.
        /// </summary>
        Task ClearPushNotificationTrackingAsync(long memberId, CancellationToken cancellationToken);
    }
}
