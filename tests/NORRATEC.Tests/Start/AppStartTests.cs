using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Core.Interfaces;
using CacheService.Abstraction;
using Flurl.Http;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Crashes;
using NORRATEC.DependencyInjection;
using NORRATEC.Extensions;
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

            Connectivity.SetNetworkAccess(NetworkAccess.None);
            Connectivity.SetNetworkAccess(NetworkAccess.Internet, ConnectionProfile.WiFi);
            Assert.True(await EventuallyAsync(() => BackendRequests.Contains("/api/v3/loyaltyApp")));
            Connectivity.SetNetworkAccess(NetworkAccess.None);
            Connectivity.SetNetworkAccess(NetworkAccess.Internet, ConnectionProfile.Ethernet);
            await Task.Delay(500);

            Assert.Single(BackendRequests, "/api/v3/loyaltyApp");
            Assert.Empty(LoggedErrors);
        }

        [Theory]
        [InlineData(true, 0)]
        [InlineData(false, 1)]
        public void The_cache_is_cleared_on_the_first_launch_of_a_build_only(bool firstLaunchOfBuild, int notesLeft)
        {
            StartApp();
            Resolve<ICacheService>().Add(new StartNote { Text = "cached before the update" });

            VersionTracking.IsFirstLaunchForCurrentBuild = firstLaunchOfBuild;
            StartApp();

            Assert.Equal(notesLeft, Resolve<ICacheService>().Get<StartNote>().Count());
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
                Host.CallActivityOnPause(StartedActivity);
                Host.CallActivityOnResume(StartedActivity);
            }
            finally
            {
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
            var connections = 0;
            _ = Task.Run(async () =>
            {
                while (true)
                {
                    using var connection = await backendDown.AcceptTcpClientAsync();
                    Interlocked.Increment(ref connections);
                }
            });
            Environment.SetEnvironmentVariable(AppSecrets.ApiUrlVariable, $"http://127.0.0.1:{((IPEndPoint)backendDown.LocalEndpoint).Port}/api/");

            var app = StartApp();
            Connectivity.SetNetworkAccess(NetworkAccess.None);
            Connectivity.SetNetworkAccess(NetworkAccess.Internet, ConnectionProfile.WiFi);

            Assert.True(await EventuallyAsync(() => connections > 0));
            await Task.Delay(2000);
            Assert.Empty(LoggedErrors);
            Assert.IsType<StartPage>(app.MainPage);
            Assert.Same(app, Xamarin.Forms.Application.Current);
        }

        public class StartNote : CacheableItem
        {
            public string Text { get; set; }
        }
    }
}
