/*
 * Drives INorratecAnalyticsService and IFacebookEventLogger from the test container and inspects
 * what reaches RecordingFirebase and RecordingFacebookEvents. Screen views are read back as the
 * screen_name parameter of screen_view events. Nothing goes to Firebase until
 * IsFirebaseAnalyticsInitialized is true and StartScreenTracking has run after it. Facebook events
 * are dropped until Init is called.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics;
using NORRATEC.Mvvm.Interfaces;
using Xunit;

namespace NORRATEC.Tests.NorratecServices
{
    [Collection(NORRATEC.Tests.Foundation.ProcessWideStateCollection.Name)]
    public class AnalyticsTests : ServicesTestBase
    {
        private RecordingFirebase Firebase => Resolve<RecordingFirebase>();

        /// <summary>
        /// Single throws if a screen_view event lacks screen_name or carries it twice.
        /// </summary>
        private string[] ScreenViews() => Firebase.Events.Where(e => e.Name == "screen_view")
            .Select(e => (string)e.Parameters.Single(p => p.Name == "screen_name").Value).ToArray();

        [Fact]
        public async Task Screens_shown_and_events_go_to_firebase()
        {
            // The flag is set before StartScreenTracking so that tracking actually starts.
            Resolve<IAppInstanceSettings>().IsFirebaseAnalyticsInitialized = true;
            var analytics = Resolve<INorratecAnalyticsService>();
            analytics.StartScreenTracking();

            var navigation = Resolve<INavigationService>();
            // The root page set by InitializeNavigation is not logged. Only the pushed MenuPage
            // and the shown popup are expected.
            navigation.InitializeNavigation<HomePage, ScreenViewModel>(Resolve<HomePage>());
            await navigation.NavigateByPageAsync<MenuPage, ScreenViewModel>();
            _ = Resolve<IPopupService>().ShowPopupAsync<ChoicePopup, ChoiceViewModel, string, string>("size");
            // Events arrive asynchronously, so the count is polled.
            Assert.True(await EventuallyAsync(() => ScreenViews().Length == 2));
            // Going back adds no screen view for the page returned to, so the final list still has
            // two entries.
            await navigation.GoBackAsync();
            analytics.LogEvent(new SignUpNorratecAnalyticsEvent("email"));
            analytics.SetUserId(42);

            Assert.True(await EventuallyAsync(() => Firebase.Events.Any(e => e.Name == "sign_up")));
            Assert.Equal(new[] { nameof(MenuPage), nameof(ChoicePopup) }, ScreenViews());
            Assert.Equal("email", Firebase.Events.Single(e => e.Name == "sign_up").Parameters.Single(p => p.Name == "method").Value);
            Assert.Equal(42, Firebase.UserId);
        }

        [Fact]
        public async Task Nothing_goes_to_firebase_before_it_is_initialised_and_tracking_can_start_later()
        {
            // The flag is still false, so this tracking start, event, user id and navigation are
            // all expected to reach Firebase as nothing.
            var analytics = Resolve<INorratecAnalyticsService>();
            analytics.StartScreenTracking();
            analytics.LogEvent(new LoginNorratecAnalyticsEvent());
            analytics.SetUserId(7);
            var navigation = Resolve<INavigationService>();
            navigation.InitializeNavigation<HomePage, ScreenViewModel>(Resolve<HomePage>());
            await navigation.NavigateByPageAsync<MenuPage, ScreenViewModel>();

            Assert.Empty(Firebase.Events);
            Assert.Null(Firebase.UserId);

            Resolve<IAppInstanceSettings>().IsFirebaseAnalyticsInitialized = true;
            // The earlier call did nothing, so tracking begins only when StartScreenTracking is
            // called again after the flag is set.
            analytics.StartScreenTracking();
            await navigation.NavigateByPageAsync<OrderPage, ScreenViewModel>();
            Assert.True(await EventuallyAsync(() => ScreenViews().Contains(nameof(OrderPage))));
        }

        [Fact]
        public void Facebook_events_are_dropped_until_the_logger_is_started()
        {
            var logger = Resolve<IFacebookEventLogger>();
            // An event logged before Init is dropped, not queued, so only the later one is
            // recorded.
            logger.LogEvent(FacebookEventType.CompletedRegistration, "early");
            logger.Init();
            logger.LogEvent(FacebookEventType.CompletedRegistration, "member 5");

            Assert.Equal(new[] { (FacebookEventType.CompletedRegistration, "member 5") }, Resolve<RecordingFacebookEvents>().Events);
        }
    }
}
