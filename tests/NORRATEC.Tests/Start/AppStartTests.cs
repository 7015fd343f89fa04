/*
 * Starts the app in-process through AppStartTestBase, which supplies StartApp, Resolve and the
 * recorded backend request paths and logged errors. Each test then drives simulated platform
 * pieces (connectivity, package version, activity lifecycle) and checks what the container,
 * backend and cache show. Calling StartApp again within a test models a restart over the same
 * stored data. The xUnit collection keeps these tests from running in parallel with others in the
 * same collection.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using ApiService.Core.Authentication;
using ApiService.Core.Authentication.Users;
using ApiService.Core.Interfaces;
using ApiService.DTO.Enums;
using ApiService.DTO.Member;
using CacheService.Abstraction;
using Flurl.Http;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Crashes;
using NORRATEC.Core.Subjects;
using NORRATEC.DependencyInjection;
using NORRATEC.Extensions;
using NORRATEC.Interfaces;
using NORRATEC.Logging;
using NORRATEC.Start;
using NORRATEC.Tests.Foundation;
using Xamarin.Essentials;
using Xunit;

namespace NORRATEC.Tests.Start
{
    [Collection(ProcessWideStateCollection.Name)]
    public class AppStartTests : AppStartTestBase
    {
        [Fact]
        public void The_start_builds_the_container_configures_http_starts_crash_reporting_and_shows_the_start_page()
        {
            var app = StartApp();

            var page = Assert.IsType<StartPage>(app.MainPage);
            Assert.IsType<StartViewModel>(page.BindingContext);
            Assert.Same(NorratecServiceProvider.Instance, Fundamentals.ServiceProvider);
            Assert.IsType<Logger>(Fundamentals.Logger);
            Assert.Equal(TimeSpan.FromSeconds(60), FlurlHttp.GlobalSettings.Timeout);
            Assert.Equal(Environment.GetEnvironmentVariable(AppSecrets.ApiUrlVariable), Resolve<IAuthenticator>().ApiUrl);
            Assert.Contains(typeof(Crashes), AppCenter.Services);
            Assert.Equal("en-AU", CultureInfo.CurrentUICulture.Name);
            Assert.Empty(LoggedErrors);
        }

        [Fact]
        public async Task Only_the_first_internet_event_checks_the_version_against_the_backends_app_settings()
        {
            StartApp();
            Assert.DoesNotContain("/api/v3/loyaltyApp", BackendRequests);

            // Going from None to Internet raises a connectivity change to internet, which is what
            // triggers the version check.
            Connectivity.SetNetworkAccess(NetworkAccess.None);
            Connectivity.SetNetworkAccess(NetworkAccess.Internet, ConnectionProfile.WiFi);
            // The check runs asynchronously, so the test waits for the request to appear instead
            // of asserting at once.
            Assert.True(await EventuallyAsync(() => BackendRequests.Contains("/api/v3/loyaltyApp")));
            Connectivity.SetNetworkAccess(NetworkAccess.None);
            Connectivity.SetNetworkAccess(NetworkAccess.Internet, ConnectionProfile.Ethernet);
            // The fixed pause gives a second, unwanted check time to reach the backend before
            // Assert.Single shows it never came.
            await Task.Delay(500);

            Assert.Single(BackendRequests, "/api/v3/loyaltyApp");
            Assert.Empty(LoggedErrors);
        }

        [Fact]
        public async Task A_second_start_keeps_the_cached_member_the_settings_and_the_signed_in_member()
        {
            StartApp();
            // The first start stores a member, a settings flag and a signed-in user, and the
            // second start must read all three back.
            Resolve<MemberSubject>().OnNext(new MemberModel { MemberId = 7 });
            Resolve<ISettingsManager>().IsBiometricAuthenticationEnabled = true;
            await Resolve<IAuthManager>().SaveLoggedUserAsync(
                new TaskMember("ann@example.test", "Coffee123", MemberLoginType.EmailBasedLogin, 13), new AuthData("access", Guid.NewGuid()));

            StartApp();

            Assert.Equal(7, Resolve<MemberSubject>().Value.MemberId);
            Assert.True(Resolve<ISettingsManager>().IsBiometricAuthenticationEnabled);
            Assert.Equal("ann@example.test", Assert.IsType<TaskMember>(await Resolve<IAuthManager>().GetLoggedUserAsync()).Login);
            Assert.Empty(LoggedErrors);
        }

        [Fact]
        public void Only_the_first_start_of_a_new_build_clears_the_cache()
        {
            StartApp();
            Resolve<ICacheService>().Add(new StartNote { Text = "cached before the update" });

            // Raising the package version to 1.1.0 makes the next start look like the first run of
            // a new build.
            Instrumentation.SetAppPackage(StartedActivity.PackageName, "1.1.0");
            StartApp();
            Assert.Empty(Resolve<ICacheService>().Get<StartNote>());
            Resolve<ICacheService>().Add(new StartNote { Text = "cached after the update" });
            // A third start on the same version must keep the entry added after the update, so
            // exactly one note remains.
            StartApp();

            Assert.Single(Resolve<ICacheService>().Get<StartNote>());
        }

        [Fact]
        public async Task The_running_app_shows_the_update_prompt_and_the_user_dismisses_it()
        {
            StartApp();

            // False is the dismissed answer. WaitAsync limits the wait to five seconds, so an
            // unanswered popup fails the test instead of hanging it.
            Assert.False(await Resolve<IUIInjectionService>().ShowAppUpdatePopupAsync().WaitAsync(TimeSpan.FromSeconds(5)));
        }

        [Fact]
        public void Coming_back_to_the_app_raises_ApplicationResumed()
        {
            StartApp();
            var resumed = 0;
            EventHandler onResumed = (sender, e) => resumed++;
            App.ApplicationResumed += onResumed;
            try
            {
                // A pause followed by a resume models leaving the app and returning, which must
                // raise the event exactly once.
                Host.CallActivityOnPause(StartedActivity);
                Host.CallActivityOnResume(StartedActivity);
            }
            finally
            {
                // The handler is removed in finally so that it never counts resumes raised by
                // later tests.
                App.ApplicationResumed -= onResumed;
            }

            Assert.Equal(1, resumed);
        }

        [Fact]
        public async Task With_the_backend_down_the_app_shows_its_start_page_and_the_version_check_gives_up_quietly()
        {
            // A backend that drops every connection without answering.
            using var backendDown = new TcpListener(IPAddress.Loopback, 0);
            backendDown.Start();
            // The counter is updated from the accept loop on another thread, hence the Interlocked
            // increment.
            var connections = 0;
            // Accepting ends in an error when the listener stops; it is observed here, not left to
            // the finalizer (where the app's activity handlers would rethrow it).
            _ = Task.Run(async () =>
            {
                while (true)
                {
                    using var connection = await backendDown.AcceptTcpClientAsync();
                    Interlocked.Increment(ref connections);
                }
            }).ContinueWith(accepting => accepting.Exception);
            // Points the app's API address at the listener that drops every connection.
            Environment.SetEnvironmentVariable(AppSecrets.ApiUrlVariable, $"http://127.0.0.1:{((IPEndPoint)backendDown.LocalEndpoint).Port}/api/");

            var app = StartApp();
            Connectivity.SetNetworkAccess(NetworkAccess.None);
            Connectivity.SetNetworkAccess(NetworkAccess.Internet, ConnectionProfile.WiFi);

            // At least one connection shows that the version check did reach the dead backend. The
            // two-second wait then lets the failure play out before checking that nothing was
            // logged and the start page and application instance are unchanged.
            Assert.True(await EventuallyAsync(() => connections > 0));
            await Task.Delay(2000);
            Assert.Empty(LoggedErrors);
            Assert.IsType<StartPage>(app.MainPage);
            Assert.Same(app, Xamarin.Forms.Application.Current);
        }

        /// <summary>
        /// Minimal cacheable type used to put entries in the app's cache and count them.
        /// </summary>
        public class StartNote : CacheableItem
        {
            public string Text { get; set; }
        }
    }
}
