/*
 * Routes push-notification work to the Apple or Android service according to Xamarin.Forms
 * Device.RuntimePlatform, and re-raises their events as this handler's own events. Initialize
 * stores the hub connection string and app identifier and subscribes to the current platform
 * service's events. Until it runs, the stored hub values are null, and the Android register call
 * and both unregister calls read them. Platform events are wrapped in AsyncHelper.FireAndForget
 * before reaching the private raisers. On registration, the new PNS identifier is written to
 * settings before subscribers are told.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Interfaces;
using NORRATEC.Interfaces;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Enums;
using NORRATEC.Mvvm.Interfaces.NorratecEventArgs;
using NORRATEC.Mvvm.Interfaces.Models;
using Xamarin.Forms;

namespace NORRATEC.Core.PushNotifications
{
    public class PushNotificationsHandler : IPushNotificationsHandler
    {
        private readonly IApplePushNotificationsService _applePushNotificationsService;
        private readonly IAndroidPushNotificationService _androidPushNotificationsService;
        private readonly ISettingsManager _settingsManager;
        private readonly IMobileNotificationService _mobileNotificationService;
        private readonly ILogger _logger;
        private readonly AsyncHelper _asyncHelper;
        /// <summary>
        /// Null until Initialize runs. Each later call to Initialize overwrites both values.
        /// </summary>
        private string _hubConnectionString;
        private string _appIdentifier;

        public event EventHandler<PushNotificationReceivedArgs> PushNotificationReceived;
        public event EventHandler<PushNotificationTappedArgs> PushNotificationTapped;
        public event EventHandler<RegisteredForRemoteNotificationArgs> RegisteredForPushNotifications;
        
        /// <summary>
        /// Set only after the platform subscriptions are made. An unsupported platform throws
        /// first, so the flag stays false.
        /// </summary>
        public bool IsInitialized { get; private set; }

        public PushNotificationsHandler(ISettingsManager settingsManager,
            IMobileNotificationService mobileNotificationService, ILogger logger, AsyncHelper asyncHelper,
            IApplePushNotificationsService applePushNotificationsService,
            IAndroidPushNotificationService androidPushNotificationService)
        {
            _applePushNotificationsService = applePushNotificationsService;
            _androidPushNotificationsService = androidPushNotificationService;
            _settingsManager = settingsManager;
            _mobileNotificationService = mobileNotificationService;
            _logger = logger;
            _asyncHelper = asyncHelper;
        }

        public void Initialize(string hubConnectionString, string appIdentifier)
        {
            _hubConnectionString = hubConnectionString;
            _appIdentifier = appIdentifier;

            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    // The sender is dropped because OnRegisteredForRemoteNotifications re-raises
                    // with this handler as sender. Received notifications, by contrast, keep the
                    // platform service as sender. Each call to Initialize adds another
                    // subscription, so subscribers would then be notified once per call.
                    _applePushNotificationsService.RegisteredForRemoteNotifications += (_, e)
                        => _asyncHelper.FireAndForget(() => OnRegisteredForRemoteNotifications(e));

                    _applePushNotificationsService.RemoteNotificationReceived += (s, e)
                        => _asyncHelper.FireAndForget(() => OnRemoteNotificationReceived(s, e));
                    break;
                case Device.Android:
                    _androidPushNotificationsService.RegisteredForRemoteNotifications += (_, e)
                        => _asyncHelper.FireAndForget(() => OnRegisteredForRemoteNotifications(e));

                    _androidPushNotificationsService.RemoteNotificationReceived += (s, e)
                        => _asyncHelper.FireAndForget(() => OnRemoteNotificationReceived(s, e));
                    break;
                default:
                    // Initialization throws on other platforms. RegisterForPushNotificationsAsync,
                    // UnregisterFromPushNotificationsAsync and HandleReceivedPushNotification just
                    // do nothing there.
                    throw new NotSupportedException($"Push Notifications are not supported on {Device.RuntimePlatform}");

            }
            IsInitialized = true;
        }

        /// <summary>
        /// On iOS the call is awaited and gets the logger. On Android the synchronous call gets the
        /// stored hub values instead, so the returned task is already complete. Other platforms
        /// complete without any work.
        /// </summary>
        public async Task RegisterForPushNotificationsAsync(long? memberId)
        {
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    await _applePushNotificationsService.RegisterForPushNotificationsAsync(_logger, memberId);
                    break;
                case Device.Android:
                    _androidPushNotificationsService.RegisterForPushNotifications(_hubConnectionString, _appIdentifier, memberId);
                    break;
            }
        }

        /// <summary>
        /// iOS only. Unlike the other calls, the connection string and identifier come from the
        /// caller rather than from the values stored by Initialize.
        /// </summary>
        public void HandleEnabledRemoteNotifications(object deviceToken, string connectionString, string appIdentifier)
        {
            if (Device.RuntimePlatform != Device.iOS)
                throw new NotImplementedException($"HandleEnabledRemoteNotifications is not supported on {Device.RuntimePlatform}.");

            _applePushNotificationsService.HandleRegisteredForRemoteNotificationsAsync(deviceToken, connectionString, appIdentifier, _logger);
        }

        /// <summary>
        /// The cast must match the platform: an Android notification passed on iOS, or the reverse,
        /// throws InvalidCastException. A null reference passes the cast unchanged and is handed to
        /// the service as null.
        /// </summary>
        public void HandleReceivedPushNotification(IPushNotification pushNotification)
        {
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    _applePushNotificationsService.HandleRemoteNotification((ApplePushNotification)pushNotification);
                    break;
                case Device.Android:
                    _androidPushNotificationsService.HandleRemoteNotification((AndroidPushNotification)pushNotification);
                    break;
            }
        }

        /// <summary>
        /// Lets platform code raise the event with this handler as sender. The subscribed path
        /// forwards the platform service as sender instead.
        /// </summary>
        public void OnRemoteNotificationReceived(PushNotificationReceivedArgs args) => OnRemoteNotificationReceived(this, args);

        public void OnRemoteNotificationTapped(PushNotificationTappedArgs args) => OnRemoteNotificationTapped(this, args);

        public async Task UnregisterFromPushNotificationsAsync()
        {
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    // iOS unregistering needs the PNS identifier that
                    // OnRegisteredForRemoteNotifications saved to settings. Android uses only the
                    // stored hub values.
                    await _applePushNotificationsService.UnregisterFromPushNotificationsAsync(_settingsManager.PnsIdentifier, _hubConnectionString, _appIdentifier, _logger);

                    break;
                case Device.Android:
                    _androidPushNotificationsService.UnregisterFromPushNotifications(_hubConnectionString, _appIdentifier);
                    break;
            }
        }

        /// <summary>
        /// Only iOS can prompt the user. Android and any other platform report false without
        /// asking.
        /// </summary>
        public async Task<bool> RequestAuthorizationAsync()
        {
            return Device.RuntimePlatform switch
            {
                Device.iOS => await _applePushNotificationsService.RequestAuthorizationAsync(),
                Device.Android => false,
                _ => false
            };
        }

        public async Task<bool> ArePushNotificationsEnabledAsync()
        {
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    var authorisationStatus = await _applePushNotificationsService.GetNotificationAuthorizationStatusAsync();
                    // Both the service's enabled flag and an Authorized status are needed. For
                    // example, an enabled flag with any other status gives false.
                    return _applePushNotificationsService.IsPushNotificationsEnabled && (authorisationStatus == PushNotificationAuthorizationStatus.Authorized);
                case Device.Android:
                    return _androidPushNotificationsService.IsPushNotificationsEnabled;
                default:
                    return false;
            }
        }
        
        /// <summary>
        /// Throws on non-iOS platforms rather than returning a default value, unlike
        /// ArePushNotificationsEnabledAsync, which returns false.
        /// </summary>
        public async Task<PushNotificationAuthorizationStatus> GetNotificationAuthorizationStatusAsync()
        {
            if (Device.RuntimePlatform != Device.iOS)
                throw new NotImplementedException($"GetNotificationAuthorizationStatusAsync is not supported on {Device.RuntimePlatform}.");

            return await _applePushNotificationsService.GetNotificationAuthorizationStatusAsync();
        }

        public async Task ClearPushNotificationTrackingAsync(long memberId, CancellationToken cancellationToken)
        {
            // Only the member id is handed to the mobile notification service.
            await _mobileNotificationService.ClearPushNotificationTrackingAsync(memberId);
        }

        /// <summary>
        /// PnsIdentifier is saved before subscribers are called, so within the handler the setting
        /// already holds the new identifier.
        /// </summary>
        private void OnRegisteredForRemoteNotifications(RegisteredForRemoteNotificationArgs e)
        {
            _settingsManager.PnsIdentifier = e.PnsIdentifer;
            RegisteredForPushNotifications?.Invoke(this, e);
        }

        private void OnRemoteNotificationReceived(object sender, PushNotificationReceivedArgs args)
        {
            // The sender is the platform service when reached from an Initialize subscription, or
            // this handler when reached through the public one-argument overload.
            PushNotificationReceived?.Invoke(sender, args);
        }

        private void OnRemoteNotificationTapped(object sender, PushNotificationTappedArgs args)
        {
            PushNotificationTapped?.Invoke(sender, args);
        }
    }
}
