using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BusinessLogic.Interfaces;
using LocalStorageService.DTO.Location;
using NORRATEC.Interfaces;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Xamarin.Essentials;
using Xunit;

namespace NORRATEC.Tests.NorratecServices
{
    [Collection(NORRATEC.Tests.Foundation.ProcessWideStateCollection.Name)]
    public class LocationsTests : ServicesTestBase
    {
        [Fact]
        public async Task Locations_come_with_their_distance_from_the_device_images_and_opening_hours()
        {
            var gps = (DeviceGeolocator)CrossGeolocator.Current;
            await gps.StopListeningAsync();
            gps.SetDevicePosition(new Position { Latitude = -33.8688, Longitude = 151.2093 });
            Permissions.SetStatus<Permissions.LocationWhenInUse>(PermissionStatus.Granted);
            var geo = Resolve<IGeoLocationService>();
            await geo.HasGeolocationPermissionsAsync();
            Assert.True(await geo.StartTrackingPositionAsync());
            var locations = Resolve<ILocationsBusinessLogicService>();
            using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(10));

            var result = await locations.GetAllLocationsAsync<CacheableLocalOnlineOrderingLocationModel>(timeout.Token, includeImage: true, forceUpdate: true);
            var hours = await locations.GetLocationOpeningHoursAsync<CacheableLocalOpeningHoursModel>(2, timeout.Token, forceUpdate: true);

            Assert.True(result.IsSuccess);
            var byNo = result.Response.ToDictionary(x => x.LocationNo);
            Assert.Equal(0, byNo[1].Distance.Value, 2);
            Assert.InRange(byNo[2].Distance.Value, 1.2, 1.5);
            Assert.All(byNo.Values, x => Assert.False(string.IsNullOrEmpty(x.Image)));
            Assert.True(hours.IsSuccess);
            Assert.NotEmpty(hours.Response);
            Assert.Empty(LoggedErrors);
        }
    }
}
