/*
 * Registers the device with an Azure Notification Hub using its Firebase token, and shows incoming
 * remote messages as local notifications. A registration call stores its arguments in fields and,
 * on API 33 and later, asks for the notification permission when it is missing. It then carries on
 * either at once or from the permission callback, and the hub work runs in the background through
 * the async helper. The background step clears every hub registration for the token, registers
 * again with the member id as the only tag, and raises RegisteredForRemoteNotifications. Incoming
 * messages go through HandleRemoteNotification, which ensures the channel exists and passes title
 * and body to the notification builder.
 */
using System;
using System.Linq;
using System.Threading;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Service.Notification;
using AndroidX.Core.App;
using AndroidX.Core.Graphics.Drawable;
using Firebase.Iid;
using Firebase.Messaging;
using Java.Lang;
using NORRATEC.Android.Shared.EventArguments;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.NorratecEventArgs;
using NORRATEC.Mvvm.Interfaces.Models;
using Plugin.CurrentActivity;
using WindowsAzure.Messaging;
using Xamarin.Essentials;

namespace NORRATEC.Android.Shared.Services
{
    public sealed class AndroidPushNotificationService : IAndroidPushNotificationService
    {
        /// <summary>
        /// Keys read from a data-only message, and also written as extras on the intent that
        /// reopens the app.
        /// </summary>
        private const string MessageTitleName = "title";
        private const string MessageBodyName = "message";

        private readonly AsyncHelper _asyncHelper;
        private readonly ILogger _logger;

        /// <summary>
        /// Draws notification ids in GenerateId; one instance serves all notifications this service
        /// shows.
        /// </summary>
        private readonly Random _random;

        /// <summary>
        /// The last accepted registration arguments, kept so the permission callback can finish the
        /// registration with them once the user grants access.
        /// </summary>
        private string _connectionString;
        private string _appIdentifier;
        private string _memberId;

        public event EventHandler<PushNotificationReceivedArgs> RemoteNotificationReceived;
        public event EventHandler<RegisteredForRemoteNotificationArgs> RegisteredForRemoteNotifications;

        public AndroidPushNotificationService()
        {
            _asyncHelper = Fundamentals.AsyncHelper;
            _logger = Fundamentals.Logger;

            _random = new Random();
        }

        public bool IsPushNotificationsEnabled
        {
            get
            {
                // From API 24 the user's app-level notification switch also counts; earlier
                // versions only need a non-empty Firebase token.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
                {
                    var areNotificationsEnabled = NotificationManager
                        .FromContext(CrossCurrentActivity.Current.AppContext).AreNotificationsEnabled();

                    return areNotificationsEnabled && !string.IsNullOrWhiteSpace(FirebaseInstanceId.Instance?.Token);
                }

                return !string.IsNullOrWhiteSpace(FirebaseInstanceId.Instance?.Token);
            }
        }

        public void RegisterForPushNotifications(string connectionString, string appIdentifier, long? memberId = null)
        {
            // Empty arguments return before the fields are touched, so values from an earlier call
            // stay in place.
            if (string.IsNullOrEmpty(connectionString) || string.IsNullOrEmpty(appIdentifier))
            {
                return;
            }

            try
            {
                _connectionString = connectionString;
                _appIdentifier = appIdentifier;
                _memberId = memberId?.ToString();

                // The cast throws if the current activity is not the app's own activity type, and
                // the catch below only logs it.
                var currentActivity = (NorratecFormsAppCompatActivity)Platform.CurrentActivity;

                // API 33 is where posting notifications needs a runtime permission; without it the
                // method waits for the user's answer instead of registering now.
                if ((int)Build.VERSION.SdkInt >= 33 && currentActivity.CheckSelfPermission(Manifest.Permission.PostNotifications) != Permission.Granted)
                {
                    // The handler removes itself only on a grant; detaching it first keeps a
                    // repeated call after a denial from attaching it twice.
                    currentActivity.PermissionRequestResultReceived -= OnPermissionRequestResultReceived;
                    currentActivity.PermissionRequestResultReceived += OnPermissionRequestResultReceived;
                    currentActivity.RequestPermissions(new[] {Manifest.Permission.PostNotifications}, 0);
                    return;
                }

                RegisterForPushNotificationsInternal(_connectionString, _appIdentifier, _memberId);
            }
            catch (System.Exception e)
            {
                _logger.Log(e);
            }
        }

        public void HandleRemoteNotification(AndroidPushNotification pushNotification)
        {
            try
            {
                // Channels exist only from API 26; the channel is created on every message with
                // the id and name the caller supplies.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
                {
                    using var notificationChannel = new NotificationChannel(
                        pushNotification.NotificationChannelId,
                        pushNotification.NotificationChannelName,
                        NotificationImportance.Default);

                    NotificationManager
                        .FromContext(CrossCurrentActivity.Current.AppContext)?
                        .CreateNotificationChannel(notificationChannel);
                }

                // The payload must be a Firebase RemoteMessage; otherwise the cast throws and the
                // exception is only logged.
                using var remoteMessage = (RemoteMessage)pushNotification.Payload;
                using var notification = remoteMessage.GetNotification();

                // Messages with a notification part use its title and body; data-only messages
                // fall back to the title and message keys, and a missing key leaves that text
                // null.
                if (notification != null)
                {
                    ShowRemoteNotification(
                        notification.Title,
                        notification.Body,
                        pushNotification.NotificationImage,
                        pushNotification.NotificationChannelId);
                }
                else
                {
                    remoteMessage.Data.TryGetValue(MessageTitleName, out var title);
                    remoteMessage.Data.TryGetValue(MessageBodyName, out var body);

                    ShowRemoteNotification(
                        title,
                        body,
                        pushNotification.NotificationImage,
                        pushNotification.NotificationChannelId);
                }
            }
            catch (System.Exception e)
            {
                _logger.Log(e);
            }
        }

        public void UnregisterFromPushNotifications(string connectionString, string appIdentifier)
        {
            if (string.IsNullOrEmpty(connectionString) || string.IsNullOrEmpty(appIdentifier))
            {
                return;
            }

            // Runs in the background and returns at once, so the caller cannot see whether
            // unregistration worked.
            _asyncHelper.FireAndForget(() => ProcessUnregisterAction(connectionString, appIdentifier), CancellationToken.None, AsyncMode.ConfigureAwait);
        }

        private void ProcessUnregisterAction(string connectionString, string appIdentifier)
        {
            // Without a token there is no registration to remove, so nothing is sent to the hub.
            if (string.IsNullOrEmpty(FirebaseInstanceId.Instance?.Token))
            {
                return;
            }

            using var hub = new NotificationHub(appIdentifier, connectionString, CrossCurrentActivity.Current.AppContext);
            hub.UnregisterAll(FirebaseInstanceId.Instance.Token);
        }

        private void OnPermissionRequestResultReceived(object sender, PermissionRequestResultArgs args)
        {
            // A denial, or an answer for another permission, leaves the handler attached and
            // nothing registered; only a grant detaches it and resumes with the stored fields.
            if (args.Permission == Manifest.Permission.PostNotifications && args.Result == Permission.Granted)
            {
                var context = (NorratecFormsAppCompatActivity)sender;
                context.PermissionRequestResultReceived -= OnPermissionRequestResultReceived;

                RegisterForPushNotificationsInternal(_connectionString, _appIdentifier, _memberId);
            }
        }

        private void RegisterForPushNotificationsInternal(string connectionString, string appIdentifier, string memberId)
        {
            // Checked again here because this is also reached from the permission callback, which
            // passes the stored fields.
            if (string.IsNullOrEmpty(connectionString) || string.IsNullOrEmpty(appIdentifier))
            {
                return;
            }

            _asyncHelper.FireAndForget(() => ProcessRegisterAction(connectionString, appIdentifier, memberId), CancellationToken.None, AsyncMode.ConfigureAwait);
        }

        private void ProcessRegisterAction(string connectionString, string appIdentifier, string memberId)
        {
            // Rechecks the permission because this runs later on a background path; a missing
            // token or permission ends it silently, with no event raised.
            if (string.IsNullOrEmpty(FirebaseInstanceId.Instance?.Token) ||
                ((int)Build.VERSION.SdkInt >= 33 && Platform.CurrentActivity.CheckSelfPermission(Manifest.Permission.PostNotifications) != Permission.Granted))
            {
                return;
            }

            using var hub = new NotificationHub(appIdentifier, connectionString, CrossCurrentActivity.Current.AppContext);

            // Clearing every registration for the token first leaves the hub with only the one
            // made below, carrying the current tags. This call and the hub constructor sit outside
            // the try, so their failures go to the async helper.
            hub.UnregisterAll(FirebaseInstanceId.Instance.Token);

            // No member id means no tags; with member id 42 the tags are the single string "42".
            var tags = string.IsNullOrEmpty(memberId) ? null : new[] { memberId };

            try
            {
                using var registration = hub.Register(FirebaseInstanceId.Instance.Token, tags);
                // A null registration gives a null handle, and the event is still raised with it.
                var pnsHandle = registration?.PNSHandle;

                RegisteredForRemoteNotifications?.Invoke(
                    this,
                    new RegisteredForRemoteNotificationArgs(pnsHandle));
            }
            catch (System.Exception e)
            {
                _logger.Log(e);
            }
        }

        private void ShowRemoteNotification(string messageTitle, string messageBody, int notificationImage, string notificationChannel)
        {
            // The intent reopens the current activity's class; ClearTop closes activities above an
            // existing instance of it, and the extras carry the shown title and body.
            using var intent = new Intent(
                CrossCurrentActivity.Current.AppContext,
                CrossCurrentActivity.Current.Activity.GetType());
            intent.AddFlags(ActivityFlags.ClearTop);

            intent.PutExtra(MessageTitleName, messageTitle);
            intent.PutExtra(MessageBodyName, messageBody);

            // From API 31 a pending intent must state its mutability, so Immutable is used there;
            // older versions use OneShot. Each notification's id is its request code, and
            // UpdateCurrent puts this title and text on a pending intent left with that code.
            var pendingIntentFlags = (Build.VERSION.SdkInt >= BuildVersionCodes.S
                ? PendingIntentFlags.Immutable
                : PendingIntentFlags.OneShot) | PendingIntentFlags.UpdateCurrent;

            // The same id is passed to Notify below, where an id already in use would replace that
            // notification; GenerateId avoids ids of notifications still showing.
            var notificationId = GenerateId();
            var pendingIntent = PendingIntent.GetActivity(CrossCurrentActivity.Current.AppContext, notificationId, intent, pendingIntentFlags);

            using var notificationBuilder = new NotificationCompat.Builder(CrossCurrentActivity.Current.AppContext)
                .SetContentTitle(messageTitle)
                .SetChannelId(notificationChannel)
                .SetSmallIcon(notificationImage)
                .SetContentText(messageBody)
                .SetPriority(NotificationCompat.PriorityDefault)
                .SetAutoCancel(true)
                .SetVisibility(NotificationCompat.VisibilityPublic)
                .SetContentIntent(pendingIntent);

            var notificationManager = NotificationManager.FromContext(CrossCurrentActivity.Current.AppContext);
            notificationManager?.Notify(notificationId, notificationBuilder?.Build());
        }

        /// <summary>
        /// Picks a random id from 0 to 9998, since the upper bound of Next is exclusive, and
        /// redraws while an active notification already uses it; with active ids 5 and 42, a draw
        /// of 42 is redrawn until another number comes up.
        /// </summary>
        private int GenerateId()
        {
            var notificationManager = NotificationManager.FromContext(CrossCurrentActivity.Current.AppContext);
            var activeNotifications = notificationManager?.GetActiveNotifications();

            var generatedId = _random.Next(9999);

            if (activeNotifications != null && activeNotifications.Any())
            {
                var activeIdsList = activeNotifications.Select(x => x.Id).ToList();

                while (activeIdsList.Contains(generatedId))
                {
                    generatedId = _random.Next(9999);
                }
            }

            return generatedId;
        }
    }
}
