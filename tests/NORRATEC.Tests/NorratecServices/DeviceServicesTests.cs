/*
 * Tests the device-facing services against fakes: DeviceGeolocator behind CrossGeolocator.Current,
 * DeviceFingerprint behind CrossFingerprint.Current, and Xamarin.Essentials Permissions and
 * Browser with settable answers. These are process-wide singletons, so the constructor resets them
 * before every test. It stops the geolocator and places it at Circular. It sets location
 * permission to unknown but granted when requested. It enrols a fingerprint with a passcode and a
 * succeeding prompt, and turns biometric unlock off. The collection attribute serialises these
 * tests with the others that share that state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Enums;
using NORRATEC.Services;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using PermissionStatus = Xamarin.Essentials.PermissionStatus;

namespace NORRATEC.Tests.NorratecServices
{
    [Collection(NORRATEC.Tests.Foundation.ProcessWideStateCollection.Name)]
    public class DeviceServicesTests : ServicesTestBase
    {
        /// <summary>
        /// Starting device position, compared with the first position pushed once tracking starts.
        /// </summary>
        private static readonly Position Circular = new Position { Latitude = -33.8615, Longitude = 151.2106 };
        private static DeviceGeolocator Gps => (DeviceGeolocator)CrossGeolocator.Current;
        private static DeviceFingerprint Fingerprint => (DeviceFingerprint)CrossFingerprint.Current;

        public DeviceServicesTests()
        {
            // The constructor cannot await, so it blocks. This stops any tracking a previous test
            // left running.
            Gps.StopListeningAsync().Wait();
            Gps.SetDevicePosition(Circular);
            Permissions.SetStatus<Permissions.LocationWhenInUse>(PermissionStatus.Unknown);
            Permissions.SetRequestAnswer<Permissions.LocationWhenInUse>(PermissionStatus.Granted);
            (Fingerprint.EnrolledType, Fingerprint.HasPasscode, Fingerprint.PromptAnswer) = (AuthenticationType.Fingerprint, true, FingerprintAuthenticationResultStatus.Succeeded);
            Resolve<ISettingsManager>().IsBiometricAuthenticationEnabled = false;
        }

        [Fact]
        public async Task With_permission_the_position_is_tracked_and_geocoded()
        {
            var geo = Resolve<IGeoLocationService>();
            var positions = new List<Position>();
            // Records every position pushed by the observable. It is disposed when the test ends.
            using var subscription = geo.PositionChangedObservable.Subscribe(positions.Add);

            // Permission is requested first, because the request answer set in the constructor is
            // what makes the later checks and tracking succeed.
            Assert.True(await geo.RequestForLocationPermissionAsync());
            Assert.True(await geo.HasGeolocationPermissionsAsync());
            Assert.True(await geo.StartTrackingPositionAsync());
            // Starting tracking pushes the current device position at once.
            Assert.Equal(Circular.Latitude, positions.Last().Latitude);

            var moved = new Position { Latitude = -33.8568, Longitude = 151.2153 };
            // Reverse geocoding is expected to return this known address for the moved position,
            // even though its coordinates differ slightly.
            Gps.KnownAddresses.Add(new Address { Latitude = -33.8569, Longitude = 151.2152, Thoroughfare = "Bennelong Point" });
            Gps.SetDevicePosition(moved);
            Assert.Equal(moved.Longitude, positions.Last().Longitude);
            Assert.Equal("Bennelong Point", Assert.Single(await geo.GetAddressesForPositionAsync(moved)).Thoroughfare);

            // Forward geocoding goes through the Xamarin.Forms.Maps Geocoder fake. The lowercase
            // partial query is expected to match the one added place.
            Xamarin.Forms.Maps.Geocoder.AddPlace("1 Macquarie St, Sydney", new Xamarin.Forms.Maps.Position(-33.8610, 151.2130));
            Assert.Equal(151.2130, Assert.Single(await geo.GetPositionForAddressAsync("macquarie st")).Longitude);

            // Stopping clears tracking and pushes null as the last position.
            await geo.StopTrackingPositionAsync();
            Assert.False(geo.IsTrackingDevicePosition);
            Assert.Null(positions.Last());
        }

        [Fact]
        public async Task Without_permission_there_is_no_position_and_a_denied_prompt_is_not_shown_again()
        {
            Permissions.SetRequestAnswer<Permissions.LocationWhenInUse>(PermissionStatus.Denied);
            var geo = Resolve<IGeoLocationService>();

            Assert.False(await geo.RequestForLocationPermissionAsync());
            // Without permission there is no current location, and tracking refuses to start.
            Assert.Null(await geo.GetCurrentLocationAsync());
            Assert.False(await geo.StartTrackingPositionAsync());

            // Having said no, the user is not asked again: the app is to explain first.
            Permissions.SetRequestAnswer<Permissions.LocationWhenInUse>(PermissionStatus.Granted);
            Assert.False(await geo.RequestForLocationPermissionAsync());

            // Granted in the device settings, location still needs the device's location switched on.
            Permissions.SetStatus<Permissions.LocationWhenInUse>(PermissionStatus.Granted);
            // The geolocator is shared, so the finally restores the location switch even when the
            // assertion fails.
            Gps.IsGeolocationEnabled = false;
            try
            {
                Assert.False(await geo.HasGeolocationPermissionsAsync());
            }
            finally
            {
                Gps.IsGeolocationEnabled = true;
            }

            Assert.True(await geo.HasGeolocationPermissionsAsync());
        }

        [Fact]
        public async Task Biometric_unlock_turns_on_after_a_successful_prompt_and_locks_out_after_a_failed_one()
        {
            var biometrics = Resolve<IBiometricAuthenticationManager>();

            // Turning biometrics on prompts once, and on success stores the setting as enabled.
            Assert.True(await biometrics.TryTurnBiometricAuthenticationOnAsync());
            Assert.True(Resolve<ISettingsManager>().IsBiometricAuthenticationEnabled);
            // Right after a success, respectReuseTimeout lets authentication pass without a new
            // prompt, so PromptCount does not change.
            var prompts = Fingerprint.PromptCount;
            Assert.True(await biometrics.AuthenticateBiometricAsync(respectReuseTimeout: true));
            Assert.Equal(prompts, Fingerprint.PromptCount);

            // A failed prompt returns false and records one lockout on BiometricConfig, which is
            // polled because it arrives asynchronously.
            Fingerprint.PromptAnswer = FingerprintAuthenticationResultStatus.Failed;
            Assert.False(await biometrics.AuthenticateBiometricAsync());
            Assert.True(await EventuallyAsync(() => Resolve<BiometricConfig>().Lockouts == 1));

            // Once biometrics is off, authentication fails without prompting. The count only rises
            // by the one failed prompt.
            biometrics.TurnBiometricAuthenticationOff();
            Assert.False(await biometrics.AuthenticateBiometricAsync());
            Assert.Equal(prompts + 1, Fingerprint.PromptCount);
        }

        [Theory]
        [InlineData(AuthenticationType.Face, false, DeviceAuthenticationType.Face)]
        [InlineData(AuthenticationType.None, true, DeviceAuthenticationType.Passcode)]
        [InlineData(AuthenticationType.None, false, DeviceAuthenticationType.Unavailable)]
        public async Task The_device_offers_its_biometric_else_its_passcode(AuthenticationType enrolled, bool passcode, DeviceAuthenticationType expected)
        {
            (Fingerprint.EnrolledType, Fingerprint.HasPasscode) = (enrolled, passcode);
            // An enrolled biometric is offered first, then the passcode, and otherwise
            // Unavailable. Turning on succeeds only when something is available.
            var biometrics = Resolve<IBiometricAuthenticationManager>();

            Assert.Equal(expected, await biometrics.GetAuthenticationTypeAsync());
            Assert.Equal(expected != DeviceAuthenticationType.Unavailable, await biometrics.TryTurnBiometricAuthenticationOnAsync());
        }

        [Fact]
        public async Task The_browser_opens_absolute_addresses_only()
        {
            var browser = Resolve<IExternalBrowserService>();
            // Counted first so that only pages opened by this test are inspected.
            var opened = Browser.OpenedPages.Count;

            // Only the absolute address is opened. The relative "terms.html" adds nothing, and the
            // colour reaches PreferredControlColor.
            await browser.OpenAsync("https://example.com/terms", System.Drawing.Color.Red);
            await browser.OpenAsync("terms.html");

            var page = Assert.Single(Browser.OpenedPages.Skip(opened));
            Assert.Equal("https://example.com/terms", page.Key.ToString());
            Assert.Equal(System.Drawing.Color.Red, page.Value.PreferredControlColor);
        }

        [Fact]
        public async Task Haptics_and_widget_data_reach_the_platform_services_when_there_are_any()
        {
            // One object stands in for both platform services and records every call it receives.
            var platform = new PlatformServices();
            DependencyService.RegisterSingleton<IHapticService>(platform);
            Resolve<IHapticFeedbackService>().RunFeedback(HapticType.Success);

            // This widget service is resolved before any IiOSWidgetService is registered, so its
            // save and remove reach nothing. Only the second pair is recorded.
            var noWidget = Resolve<IWidgetService>();
            await noWidget.SaveMemberDataAsync("https://example.com/qr/5");
            noWidget.RemoveMemberData();
            DependencyService.RegisterSingleton<IiOSWidgetService>(platform);
            var widget = Resolve<IWidgetService>();
            await widget.SaveMemberDataAsync("https://example.com/qr/5");
            widget.RemoveMemberData();

            Assert.Equal(new[] { "haptic Success", "save https://example.com/qr/5", "remove" }, platform.Calls);
        }

        [Fact]
        public async Task Files_are_kept_per_directory_type_under_the_app_data_folder()
        {
            var files = Resolve<ILocalFileService>();

            // The first call writes bytes and the second overwrites them from a stream. Both
            // resolve to AppDataDirectory/Images/brand/logo.png.
            var path = await files.CreateOrUpdateFileAsync("logo.png", new byte[] { 1, 2, 3 }, DirectoryType.Images, "brand");
            await files.CreateOrUpdateFileAsync("logo.png", new MemoryStream(Encoding.UTF8.GetBytes("new")), DirectoryType.Images, "brand");

            Assert.Equal(Path.Combine(FileSystem.AppDataDirectory, "Images", "brand", "logo.png"), path);
            Assert.Equal(path, files.GetPath("logo.png", DirectoryType.Images, "brand"));
            Assert.Equal("new", File.ReadAllText(path));
            // The same file service also implements IDatabaseFilePathResolver, and its databases
            // folder is expected to exist already.
            Assert.True(Directory.Exists(((CacheService.Abstraction.IDatabaseFilePathResolver)files).GetDatabasesFolderPath()));
            files.DeleteFile(path);
            Assert.False(File.Exists(path));
        }

        /// <summary>
        /// Records haptic and widget calls as strings in the order they arrive.
        /// </summary>
        private sealed class PlatformServices : IHapticService, IiOSWidgetService
        {
            public List<string> Calls { get; } = new List<string>();

            public void RunFeedback(HapticType hapticType) => Calls.Add("haptic " + hapticType);
            public Task SaveMemberDataAsync(string qrCodeUrl) { Calls.Add("save " + qrCodeUrl); return Task.CompletedTask; }
            public void RemoveMemberData() => Calls.Add("remove");
        }
    }
}
