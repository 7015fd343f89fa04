/*
 * Checks that, once the app runs on the test phone, its analytics service hands user ids,
 * purchases and plain events to Firebase Analytics, and its Facebook logger hands app events to
 * AppEventsLogger, in the shapes those libraries store. Each test first calls StartOnPhone, then
 * takes the service from the running app with Resolve and reads back what the library recorded.
 * The recorded lists keep growing for the whole process, so each check looks only at the last
 * entry or searches for a match.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using CrossGeeks.Facebook.AppEvents;
using Firebase.Analytics;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Start;
using Xunit;

namespace NORRATEC.Tests.AndroidShared
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another; this matters because the Firebase
    /// record, AppEventsLogger's record and the running application are shared by the whole
    /// process.
    /// </summary>
    [Collection(NORRATEC.Tests.Foundation.ProcessWideStateCollection.Name)]
    public class AnalyticsAndAppEventsTests : AndroidTestBase
    {
        /// <summary>
        /// Fetched on each use from the application context, in the same way for every assertion in
        /// this class.
        /// </summary>
        private static FirebaseAnalytics Firebase => FirebaseAnalytics.GetInstance(Application.Context);

        [Fact]
        public void Firebase_gets_the_user_and_a_purchase_with_its_items_as_typed_parameters()
        {
            StartOnPhone();
            var firebase = Resolve<IFirebaseAnalyticsService>();
            // Order 1001 worth 12.5, with one item of two flat whites at 4.5. The assertions
            // expect money as doubles, ids and quantities as longs, and a coupon parameter that is
            // an empty string.
            var purchase = new PurchaseNorratecAnalyticsEvent(1001, 12.5m, 1.14m, "AUD", null,
                new[] { new NorratecAnalyticsEventItemModel(7, "Flat white", 4.5m, 2, 1) });

            firebase.SetUserId(42);
            // Captured before ClearUserId, because clearing leaves UserId null, as the second
            // assertion checks.
            var userId = Firebase.UserId;
            // The event name and the parameters come from the purchase's own conversion methods,
            // so this checks those conversions together with the service.
            firebase.LogEvent(purchase.EventType.ToFirebaseAnalyticsEventName(), purchase.ToFirebaseAnalyticsParameters());
            firebase.ClearUserId();

            Assert.Equal("42", userId);
            Assert.Null(Firebase.UserId);
            var logged = Firebase.LoggedEvents.Last();
            Assert.Equal("purchase", logged.Name);
            Assert.Equal(1001L, logged.Parameters.Get("transaction_id"));
            Assert.Equal(12.5d, logged.Parameters.Get("value"));
            Assert.Equal(string.Empty, logged.Parameters.Get("coupon"));
            // Items travel as an array of parcelables, each a Bundle with item_name, price and
            // quantity; Single also proves that exactly one item was sent.
            var item = (Bundle)((IParcelable[])logged.Parameters.Get("items")).Single();
            Assert.Equal(("Flat white", 4.5d, 2L), (item.GetString("item_name"), item.Get("price"), item.Get("quantity")));
        }

        [Fact]
        public async Task A_page_pushed_from_the_running_app_is_on_the_navigation_stack_and_its_screen_view_reaches_Firebase()
        {
            StartOnPhone();

            // Navigation goes through the app's own service, so the page must land on the stack of
            // the MainPage the app set.
            await Resolve<INavigationService>().NavigateByPageAsync<StartPage, StartViewModel>();

            var stack = Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack;
            // Two entries: the page the app started with at index 0, and the pushed StartPage
            // above it.
            Assert.Equal(2, stack.Count);
            Assert.IsType<StartPage>(stack[1]);
            // Polled with EventuallyAsync, so a screen_view logged only after the awaited
            // navigation returns still passes; its screen_name must be the page's class name.
            Assert.True(await EventuallyAsync(() => Firebase.LoggedEvents.Any(e => e.Name == "screen_view" && (string)e.Parameters.Get("screen_name") == nameof(StartPage))));
        }

        [Fact]
        public void An_event_without_parameters_is_logged_without_a_bundle()
        {
            StartOnPhone();

            // An empty parameter array must give a null bundle, not an empty one; the tuple
            // comparison checks the name and that null together.
            Resolve<IFirebaseAnalyticsService>().LogEvent("login", Array.Empty<FirebaseAnalyticsParameter>());

            Assert.Equal(("login", (Bundle)null), Firebase.LoggedEvents.Last());
        }

        /// <summary>
        /// Every event carries a value to sum of 1. Only SearchPage turns its payload into a Page
        /// parameter, Login drops its payload, and an empty payload counts as none and leaves no
        /// parameters at all.
        /// </summary>
        [Theory]
        [InlineData(FacebookEventType.CompletedRegistration, null, "CompletedRegistration", null)]
        [InlineData(FacebookEventType.Contact, null, "Contact", null)]
        [InlineData(FacebookEventType.Login, "ignored", "Login", null)]
        [InlineData(FacebookEventType.SearchPage, "Menu", "SearchPage", "Menu")]
        [InlineData(FacebookEventType.SearchPage, "", "SearchPage", null)]
        public void Facebook_app_events_are_logged_by_their_description(FacebookEventType eventType, string payload, string name, string page)
        {
            StartOnPhone();
            var logger = Resolve<IFacebookEventLogger>();

            logger.LogEvent(eventType, payload);

            var logged = AppEventsLogger.LoggedEvents.Last();
            // Parameters is read with ?. because events without a page are logged with no bundle.
            Assert.Equal((name, 1d, page), (logged.Name, logged.ValueToSum, logged.Parameters?.GetString("Page")));
        }

        [Fact]
        public void An_unknown_Facebook_event_type_is_refused()
        {
            StartOnPhone();
            var logger = Resolve<IFacebookEventLogger>();

            // 99 is not a member of FacebookEventType; the cast still compiles, and the logger
            // must reject the value.
            Assert.Throws<ArgumentOutOfRangeException>(() => logger.LogEvent((FacebookEventType)99, null));
        }
    }
}
