/*
 * Tests what the logger sends when it records an error. The crash sink receives connectivity
 * properties and an AppContext attachment of JSON holding the navigation flow, the extra message
 * and the causality chain. ErrorLogged fires whether or not crash reporting is switched on.
 * Tracked errors are found again by reference to their exception.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using NORRATEC.DependencyInjection;
using NORRATEC.Logging.Abstractions;
using Xamarin.Essentials;
using Xunit;

namespace NORRATEC.Tests.Foundation
{
    [Collection(ProcessWideStateCollection.Name)]
    public class ErrorLoggingTests : FoundationTestBase
    {
        /// <summary>
        /// Pushed onto the navigation flow only so its type name can be looked for in the logged
        /// context.
        /// </summary>
        private class ShownPage
        {
        }

        private static ILogger Logger => NorratecServiceProvider.Instance.ResolveService<ILogger>();

        /// <summary>
        /// Parses the text of the single attachment named AppContext on this exception's tracked
        /// error, and fails if the error was never tracked.
        /// </summary>
        private static JObject AppContextOf(Exception exception) =>
            JObject.Parse(TrackedErrorOf(exception).Attachments.Single(a => a.FileName == "AppContext").Text);

        [Fact]
        public async Task Log_SendsErrorWithAppContextAndConnectivityToCrashSink_AndRaisesErrorLogged()
        {
            var logger = Logger;
            NorratecServiceProvider.Instance.ResolveService<INavigationFlowSubject>().Push(typeof(ShownPage));

            // The context provider takes the navigation flow asynchronously, so the error is logged
            // again until its context carries the pushed page.
            Exception error = null;
            Assert.True(await EventuallyAsync(() =>
            {
                error = new InvalidOperationException("boom");
                logger.Log(error, "while testing");
                return AppContextOf(error)["NavigationFlow"].Any(f => (string)f["SenderName"] == nameof(ShownPage));
            }));

            var tracked = TrackedErrorOf(error);
            Assert.Equal("Internet", tracked.Properties["ConnectionType"]);
            Assert.Equal("Ethernet", tracked.Properties["ConnectionProfile"]);
            var context = AppContextOf(error);
            Assert.Equal("while testing", (string)context["AdditionalMessage"]);
            var cause = Assert.Single(context["CausalityChain"]);
            // The chain records the calling member and file, so its one entry must name this test
            // method and source file.
            Assert.Equal(nameof(Log_SendsErrorWithAppContextAndConnectivityToCrashSink_AndRaisesErrorLogged), (string)cause["Member"]);
            Assert.EndsWith("ErrorLoggingTests.cs", (string)cause["File"]);
            Assert.Contains(error, LoggedErrors);
        }

        [Fact]
        public void Log_EachErrorGetsItsOwnCopyOfTheContext()
        {
            var logger = Logger;
            var first = new Exception("first");
            var second = new Exception("second");

            logger.Log(first, "first message");
            logger.Log(second);

            // The second error's context has one chain entry and no message, so nothing from the
            // first Log call carried over.
            Assert.Single(AppContextOf(second)["CausalityChain"]);
            Assert.Null((string)AppContextOf(second)["AdditionalMessage"]);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Log_CrashReportingSwitch_GatesTheSinkButNotErrorLogged(bool isEnabled)
        {
            // The configuration is registered as a single instance, so the switch set here is the
            // one the logger reads.
            NorratecServiceProvider.Instance.ResolveService<ILoggingConfiguration>().IsAppCenterLoggingEnabled = isEnabled;
            var error = new Exception("switch");

            Logger.Log(error);

            Assert.Equal(isEnabled, TrackedErrorOf(error) != null);
            Assert.Contains(error, LoggedErrors);
        }

        [Fact]
        public void LogInfoAndRawLog_AreNoErrors()
        {
            // Counting tracked errors before and after shows that neither call adds one.
            var before = Microsoft.AppCenter.Crashes.Crashes.TrackedErrors.Count;

            Logger.LogInfo("info");
            Logger.RawLog("raw");

            Assert.Equal(before, Microsoft.AppCenter.Crashes.Crashes.TrackedErrors.Count);
            Assert.Empty(LoggedErrors);
        }

        [Theory]
        [InlineData(NetworkAccess.None, new ConnectionProfile[0], "None", "Unknown")]
        [InlineData(NetworkAccess.Internet, new[] { ConnectionProfile.Cellular, ConnectionProfile.WiFi }, "Internet", "WiFi")]
        [InlineData(NetworkAccess.Local, new[] { ConnectionProfile.Bluetooth }, "Local", "Bluetooth")]
        public void Log_ReportsConnectionTypeAndHighestProfile(NetworkAccess access, ConnectionProfile[] profiles, string type, string profile)
        {
            Connectivity.SetNetworkAccess(access, profiles);
            var error = new Exception("offline");

            Logger.Log(error);

            var properties = TrackedErrorOf(error).Properties;
            Assert.Equal(type, properties["ConnectionType"]);
            Assert.Equal(profile, properties["ConnectionProfile"]);
        }
    }
}
