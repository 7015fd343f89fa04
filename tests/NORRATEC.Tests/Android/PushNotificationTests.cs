/*
 * Runs the push notification handler end to end on the test phone. Initialize gives it the hub
 * connection and name, and registering adds the member to the notification hub once a Firebase
 * token and the notification permission are both present. HandleReceivedPushNotification posts a
 * notification on its channel, and tapping the notification raises PushNotificationTapped with the
 * message's data; unregistering removes the hub registration. Registrations are read back from the
 * hub by name and shown notifications from the NotificationManager. Hub changes may finish after
 * the awaited call returns, so positive checks poll with EventuallyAsync, while negative ones
 * first wait a fixed delay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Service.Notification;
using Firebase.Iid;
using Firebase.Messaging;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Models;
using NORRATEC.Mvvm.Interfaces.NorratecEventArgs;
using WindowsAzure.Messaging;
using Xunit;

namespace NORRATEC.Tests.AndroidShared
{
    [Collection(NORRATEC.Tests.Foundation.ProcessWideStateCollection.Name)]
    public class PushNotificationTests : AndroidTestBase
    {
        /// <summary>
        /// A hub of each test's own: the hub keeps registrations across app starts.
        /// </summary>
        private readonly string _hub = "hub-" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// Shared by all tests; each test is kept apart only by its own hub name.
        /// </summary>
        private const string HubConnection = "Endpoint=sb://norratec.servicebus.windows.net/;SharedAccessKeyName=Listen;SharedAccessKey=key";

        /// <summary>
        /// Read from the hub on every access, so each assertion sees the registrations of that
        /// moment.
        /// </summary>
        private IReadOnlyList<Registration> Registrations => NotificationHub.GetRegistrations(_hub, HubConnection);

        /// <summary>
        /// The notifications currently posted; a tapped notification leaves this list.
        /// </summary>
        private static StatusBarNotification[] Shown => NotificationManager.FromContext(Application.Context).GetActiveNotifications();

        [Fact]
        public async Task Registers_the_member_shows_and_routes_a_notification_unregisters_and_clears_tracking()
        {
            StartOnPhone();
            // Registering needs both a Firebase token and a granted notification permission, so
            // both are set before the handler runs.
            FirebaseInstanceId.SetToken("fcm-1");
            Instrumentation.SetPermissionRequestAnswer(Manifest.Permission.PostNotifications, Permission.Granted);
            var handler = Resolve<IPushNotificationsHandler>();
            RegisteredForRemoteNotificationArgs registered = null;
            PushNotificationTappedArgs tapped = null;
            // Subscribed before Initialize and registration, so the registered event can't fire
            // before there is a listener.
            handler.RegisteredForPushNotifications += (s, e) => registered = e;
            handler.PushNotificationTapped += (s, e) => tapped = e;
            handler.Initialize(HubConnection, _hub);

            // Member 42 becomes the registration's only tag, with the Firebase token as its PNS
            // handle.
            await handler.RegisterForPushNotificationsAsync(42);

            Assert.True(await EventuallyAsync(() => registered != null));
            Assert.Equal("fcm-1 42", Registrations.Single().PNSHandle + " " + string.Join(",", Registrations.Single().Tags));
            // The event reports the same Firebase token that the hub stored.
            Assert.Equal("fcm-1", registered.PnsIdentifer);
            Assert.True(await handler.ArePushNotificationsEnabledAsync());

            // A message with a notification part (title and body) and empty data, posted on
            // channel "orders", named "Orders", with icon 17.
            handler.HandleReceivedPushNotification(new AndroidPushNotification(
                new RemoteMessage(new Dictionary<string, string>(), new RemoteMessage.Notification("Order ready", "Collect it at the counter")),
                "orders", "Orders", 17));
            var shown = Shown.Single().Notification;
            Assert.Equal(("Order ready", "Collect it at the counter", "orders", 17), (shown.ContentTitle, shown.ContentText, shown.ChannelId, shown.SmallIcon));
            // The channel is created with the display name passed along with the message.
            Assert.Equal("Orders", NotificationManager.FromContext(Application.Context).GetNotificationChannel("orders").Name);

            // Tapping removes the notification and hands back the payload as a Bundle whose title
            // key holds the notification title; the app's own activity stays the last one started.
            Instrumentation.TapNotification(Shown.Single().Id);
            Assert.Empty(Shown);
            Assert.Equal("Order ready", ((Bundle)((AndroidPushNotification)tapped.PushNotification).Payload).GetString("title"));
            Assert.Same(Activity, Instrumentation.Activities.Last());

            // Unregistering may empty the hub only after it returns, so the count is polled.
            await handler.UnregisterFromPushNotificationsAsync();
            Assert.True(await EventuallyAsync(() => Registrations.Count == 0));

            // A member exists on the backend only after SignUpAsync; clearing tracking for that
            // member must request the tracking path with its id.
            var memberId = await SignUpAsync();
            await handler.ClearPushNotificationTrackingAsync(memberId, CancellationToken.None);
            Assert.Contains($"/api/v3/mobileNotifications/push/tracking/{memberId}", BackendRequests);
            // No step above, the tap included, may log an error.
            Assert.Empty(LoggedErrors);
        }

        [Fact]
        public async Task A_refused_notification_permission_registers_nothing()
        {
            StartOnPhone();
            FirebaseInstanceId.SetToken("fcm-2");
            var handler = Resolve<IPushNotificationsHandler>();
            handler.Initialize(HubConnection, _hub);

            // No permission answer is set, so the request is denied, as checked below, and nothing
            // may be registered for member 7.
            await handler.RegisterForPushNotificationsAsync(7);
            // The delay gives a background registration time to show up, so an empty hub means
            // that none was made.
            await Task.Delay(100);

            Assert.Equal(Permission.Denied, Activity.CheckSelfPermission(Manifest.Permission.PostNotifications));
            Assert.Empty(Registrations);
            Assert.False(await handler.ArePushNotificationsEnabledAsync());
        }

        [Fact]
        public async Task Without_a_Firebase_token_nothing_is_registered_or_unregistered()
        {
            StartOnPhone();
            Instrumentation.SetPermission(Manifest.Permission.PostNotifications, Permission.Granted);
            // An earlier registration already on the hub. Without a token, unregistering must
            // leave it in place and registering must add nothing.
            new NotificationHub(_hub, HubConnection, Application.Context).Register("earlier-handle", "5");
            var handler = Resolve<IPushNotificationsHandler>();
            handler.Initialize(HubConnection, _hub);

            await handler.RegisterForPushNotificationsAsync(7);
            await handler.UnregisterFromPushNotificationsAsync();
            await Task.Delay(100);

            Assert.Equal("earlier-handle", Registrations.Single().PNSHandle);
            // Without a token the handler reports push notifications as disabled, even though the
            // permission is granted.
            Assert.False(await handler.ArePushNotificationsEnabledAsync());
        }

        [Fact]
        public void Each_tapped_notification_brings_its_own_title()
        {
            StartOnPhone();
            Instrumentation.SetPermission(Manifest.Permission.PostNotifications, Permission.Granted);
            var handler = Resolve<IPushNotificationsHandler>();
            var tapped = new List<string>();
            handler.PushNotificationTapped += (s, e) => tapped.Add(((Bundle)((AndroidPushNotification)e.PushNotification).Payload).GetString("title"));
            foreach (var title in new[] { "First", "Second" })
            {
                // Two data-only messages on one channel, each with its own title.
                handler.HandleReceivedPushNotification(new AndroidPushNotification(
                    new RemoteMessage(new Dictionary<string, string> { ["title"] = title, ["message"] = "Order update" }), "orders", "Orders", 1));
            }
            // Shown notifications indexed by title, so each one can be tapped by its own id.
            var ids = Shown.ToDictionary(n => n.Notification.ContentTitle, n => n.Id);

            // Tapped in reverse order of arrival. The payloads must follow the taps, so a tap
            // never carries another notification's data.
            Instrumentation.TapNotification(ids["Second"]);
            Instrumentation.TapNotification(ids["First"]);

            Assert.Equal(new[] { "Second", "First" }, tapped);
        }

        /// <summary>
        /// Android 11 takes a one-shot content intent, Android 12 on an immutable one; below
        /// Android 13 no permission is asked.
        /// </summary>
        [Theory]
        [InlineData(30)]
        [InlineData(34)]
        public void A_data_only_message_is_shown_with_its_title_and_message(int sdkInt)
        {
            StartOnPhone();
            // The Android version is set after start-up and before the message arrives.
            Instrumentation.SetSdkInt((BuildVersionCodes)sdkInt);
            Instrumentation.SetPermission(Manifest.Permission.PostNotifications, Permission.Granted);
            var handler = Resolve<IPushNotificationsHandler>();

            handler.HandleReceivedPushNotification(new AndroidPushNotification(
                new RemoteMessage(new Dictionary<string, string> { ["title"] = "Points", ["message"] = "You earned 10 points" }),
                "rewards", "Rewards", 3));

            var shown = Shown.Single().Notification;
            // A data-only message's title and message keys become the notification's title and
            // text.
            Assert.Equal(("Points", "You earned 10 points"), (shown.ContentTitle, shown.ContentText));
            // Building and posting the notification must log no error on either version.
            Assert.Empty(LoggedErrors);
        }
    }
}
