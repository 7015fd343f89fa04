/*
 * Starts the app and calls services resolved from its NorratecServiceProvider container against
 * the test backend set up by the base class. One test finds every service
 * NorratecFrameworkFormsModule registers by reading its StrongInject Register attributes and
 * factory methods through reflection, then resolves each one and gathers all failures before
 * asserting. The other tests run real flows end to end: sign-up and login, order validation,
 * rewards, menus, locations with a device position, opening hours and Taguchi event tracking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Core.Authentication;
using ApiService.Core.Interfaces;
using ApiService.DTO.Auth;
using AuthData = ApiService.Core.Authentication.AuthData;
using ApiService.DTO.Enums;
using ApiService.DTO.Member;
using ApiService.Interfaces;
using BusinessLogic.Core.Models.Rewards;
using BusinessLogic.Interfaces;
using Cart.Interfaces;
using LocalStorageService.DTO.Location;
using NORRATEC.DependencyInjection;
using NORRATEC.Framework.Forms;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models.TaguchiModels;
using NORRATEC.Start;
using NORRATEC.Tests.BusinessLogic;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using static NORRATEC.Tests.BusinessLogic.ShopMenu;
using NORRATEC.Tests.Foundation;
using StrongInject;
using Xunit;

namespace NORRATEC.Tests.Start
{
    [Collection(ProcessWideStateCollection.Name)]
    public class ContainerServicesTests : AppStartTestBase
    {
        [Fact]
        public void Every_service_the_module_registers_resolves_from_the_app_container()
        {
            StartApp();
            var module = typeof(NorratecFrameworkFormsModule);
            // For each Register attribute, a non-empty type array in the last argument lists the
            // service types it registers. Otherwise the implementation type in the first argument
            // is registered as itself. Distinct drops types that several registrations share.
            var services = module.GetCustomAttributesData()
                .Where(a => a.AttributeType == typeof(RegisterAttribute))
                .SelectMany(a => a.ConstructorArguments.Last().Value is IReadOnlyCollection<CustomAttributeTypedArgument> asTypes && asTypes.Count > 0
                    ? asTypes.Select(t => (Type)t.Value)
                    : new[] { (Type)a.ConstructorArguments[0].Value })
                .Distinct()
                .ToList();
            // The platform services come from the Android part through the DependencyService:
            // without it they resolve to nothing.
            var platformServices = module.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(m => m.GetCustomAttribute<FactoryAttribute>() != null)
                .Select(m => m.ReturnType);

            var failures = new List<string>();
            foreach (var service in services.Concat(platformServices))
            {
                try
                {
                    // ResolveService is generic, so it is closed over the runtime type with
                    // MakeGenericMethod. Exceptions from Invoke arrive wrapped in
                    // TargetInvocationException and are unwrapped when recorded.
                    var instance = typeof(NorratecServiceProvider).GetMethod(nameof(NorratecServiceProvider.ResolveService))
                        .MakeGenericMethod(service).Invoke(NorratecServiceProvider.Instance, null);
                    // A null result is a failure only for module-registered services; platform
                    // factory types need only resolve without throwing.
                    if (instance == null && services.Contains(service))
                        failures.Add(service.Name + " resolved to null");
                }
                catch (TargetInvocationException e)
                {
                    failures.Add(service.Name + ": " + e.InnerException?.Message);
                }
            }

            // The lower bound guards against the reflection finding nothing, which would let
            // Assert.Empty pass with no services checked.
            Assert.True(services.Count > 100);
            Assert.Empty(failures);
        }

        [Fact]
        public async Task A_member_signs_up_logs_in_and_is_read_back_through_the_app_containers_services()
        {
            StartApp();
            // A new GUID in the email means the sign-up never meets an existing account.
            var email = $"m{Guid.NewGuid():N}@example.test";
            var signUp = await Resolve<IMemberService>().AddMemberAsync(new MemberSignUpRequestModel
            {
                EmailAddress = email, Name = "Ann", Surname = "Lee", NewPassword = "Coffee123", MobilePhoneCountryId = 13,
            });
            Assert.True(signUp.IsSuccess);
            var auth = Resolve<IAuthBusinessLogic>();
            var request = new MemberLoginRequest { Login = email, Password = "Wrong123", LoginType = MemberLoginType.EmailBasedLogin, MobilePhoneCountryId = 13 };

            // A wrong password must fail and leave no stored auth data, so GetAuthDataAsync
            // returns the default.
            Assert.False((await auth.LoginMemberAsync(request)).IsSuccess);
            Assert.Equal(default, await Resolve<IAuthManager>().GetAuthDataAsync());
            request.Password = "Coffee123";
            var login = await auth.LoginMemberAsync(request);
            var member = await Resolve<IMemberService>().GetCurrentUserAsync(CancellationToken.None);

            // After a successful login the stored auth data holds exactly the tokens from the
            // login response, and the current-user call made with them returns the signed-up
            // member.
            Assert.Equal(new AuthData(login.Response.AccessToken, login.Response.RefreshToken), await Resolve<IAuthManager>().GetAuthDataAsync());
            Assert.True(member.Response.IsAuthenticated);
            Assert.Equal(email, member.Response.Email);
        }
    
        [Fact]
        public async Task The_order_check_passes_a_good_order_and_fails_a_sold_out_product_without_a_stock_count()
        {
            StartApp();
            // Location 2 comes from the backend's list, and its number, time zone and ordering
            // times form the venue the check needs.
            var harbour = (await Resolve<ILocationService>().GetLocationsAsync(CancellationToken.None)).Response.Single(x => x.LocationNo == 2);
            var venue = new ShopLocation(harbour.LocationNo, harbour.TimeZoneId, harbour.OrderingTimeInfo);
            var check = Resolve<IValidateOrderService>();

            // The same venue and a null third argument are used for both orders, so only the
            // product decides the result.
            Assert.True((await check.ValidateAsync(new ICartItem[] { new ShopProduct(FlatWhiteItem()) }, venue, null, CancellationToken.None)).Response);
            Assert.False((await check.ValidateAsync(new ICartItem[] { new ShopProduct(MuffinItem()) }, venue, null, CancellationToken.None)).Response);
        }

        [Fact]
        public async Task A_reward_without_expiry_is_not_expired_and_one_past_its_date_is()
        {
            StartApp();
            var signUp = await Resolve<IMemberService>().AddMemberAsync(new MemberSignUpRequestModel
            {
                EmailAddress = $"m{Guid.NewGuid():N}@example.test", Name = "Ann", Surname = "Lee", NewPassword = "Coffee123", MobilePhoneCountryId = 13,
            });
            // Storing the sign-up tokens makes the loyalty calls authenticated without a separate
            // login.
            await Resolve<IAuthManager>().SaveAuthDataAsync(new AuthData(signUp.Response.AccessToken, signUp.Response.RefreshToken));
            var loyalty = Resolve<ILoyaltyMemberService>();

            // Single also asserts that the backend returns exactly one reward of each kind.
            var breakfast = (await loyalty.GetMemberActiveRewardsAsync(CancellationToken.None, DateTime.Now)).Response.MenuFlowRewards.Single();
            var summer = (await loyalty.GetMemberExpiredRewardsAsync(CancellationToken.None, DateTime.Now)).Response.SaleDiscountRewards.Single();

            Assert.False(new NorratecMenuFlowReward(breakfast).IsExpired);
            Assert.True(new NorratecDiscountReward(summer).IsExpired);
        }

        [Fact]
        public async Task The_menus_of_every_location_are_asked_for_with_no_location_number()
        {
            StartApp();

            // A null location number asks for the menus of all locations, and the backend answers
            // with ids 1 and 2.
            var menus = await Resolve<IOnlineMenuService>().GetOnlineMenusAsync(null, DateTime.Today, CancellationToken.None);

            Assert.Equal(new[] { 1, 2 }, menus.Response.Select(x => x.Id));
        }

        [Fact]
        public async Task Locations_come_with_their_distance_from_the_device_images_and_opening_hours()
        {
            StartApp();
            // The geolocator is cast to DeviceGeolocator so the test can stop it and set the
            // device position directly.
            var gps = (DeviceGeolocator)CrossGeolocator.Current;
            await gps.StopListeningAsync();
            gps.SetDevicePosition(new Position { Latitude = -33.8688, Longitude = 151.2093 });
            Xamarin.Essentials.Permissions.SetStatus<Xamarin.Essentials.Permissions.LocationWhenInUse>(Xamarin.Essentials.PermissionStatus.Granted);
            var geo = Resolve<IGeoLocationService>();
            // Permission is queried first with the status already Granted, and tracking must then
            // start.
            await geo.HasGeolocationPermissionsAsync();
            Assert.True(await geo.StartTrackingPositionAsync());

            var locations = Resolve<ILocationsBusinessLogicService>();

            var result = await locations.GetAllLocationsAsync<CacheableLocalOnlineOrderingLocationModel>(CancellationToken.None, includeImage: true, forceUpdate: true);
            var hours = await locations.GetLocationOpeningHoursAsync<CacheableLocalOpeningHoursModel>(2, CancellationToken.None, forceUpdate: true);

            var byNo = result.Response.ToDictionary(x => x.LocationNo);
            // The third argument is precision: location 1 must be 0 to two decimal places from the
            // set position, and location 2 between 1.2 and 1.5.
            Assert.Equal(0, byNo[1].Distance.Value, 2);
            Assert.InRange(byNo[2].Distance.Value, 1.2, 1.5);
            Assert.All(byNo.Values, x => Assert.False(string.IsNullOrEmpty(x.Image)));
            Assert.NotEmpty(hours.Response);
            Assert.Empty(LoggedErrors);
        }

        [Fact]
        public async Task Asking_opening_hours_of_two_locations_or_another_day_in_turn_gives_each_its_own()
        {
            StartApp();
            var locations = Resolve<ILocationsBusinessLogicService>();

            // Location 2 is asked first, so the later answers must belong to location 1: seven
            // entries all with LocationId 1 for the week, and only the date two days ahead for the
            // single-day call.
            await locations.GetLocationOpeningHoursAsync<CacheableLocalOpeningHoursModel>(2, CancellationToken.None, duration: DurationEnum.Week);
            var city = await locations.GetLocationOpeningHoursAsync<CacheableLocalOpeningHoursModel>(1, CancellationToken.None, duration: DurationEnum.Week);
            var day = await locations.GetLocationOpeningHoursAsync<CacheableLocalOpeningHoursModel>(1, CancellationToken.None, DateTime.Today.AddDays(2));

            Assert.Equal(Enumerable.Repeat(1, 7), city.Response.Select(x => x.LocationId));
            Assert.Equal(new[] { DateTime.Today.AddDays(2) }, day.Response.Select(x => x.Date));
        }

        [Fact]
        public async Task Taguchi_events_reach_the_tracker_from_a_later_resolution_once_the_backend_has_synced()
        {
            StartApp();
            var taguchi = Resolve<ITaguchiService>();
            // Removing "/api/" from the API address leaves the backend root, under which the
            // Taguchi endpoint lives.
            var backend = Environment.GetEnvironmentVariable(AppSecrets.ApiUrlVariable).Replace("/api/", string.Empty);
            var email = "Tag." + Guid.NewGuid().ToString("N") + "@Example.com";
            // The expected hash is the lowercase hex SHA-256 of the lowercased email. The
            // mixed-case address shows that the lowercasing matters.
            var emailHash = string.Concat(SHA256.HashData(Encoding.UTF8.GetBytes(email.ToLower())).Select(b => b.ToString("x2")));

            // This event is logged before InitAsync. Only two events with this hash are expected
            // below, so it must not be recorded with this email.
            await taguchi.LogAppOpenedEventAsync();
            Assert.True(await taguchi.InitAsync(77, backend + "/taguchi", email));
            // Resolving again shows that a later resolution sees the tracker state set up by
            // InitAsync.
            taguchi = Resolve<ITaguchiService>();
            await taguchi.LogAppOpenedEventAsync();
            await taguchi.LogEventAsync(new TaguchiLocationViewOpenedEventModel(3, "Harbour"));

            using var http = new HttpClient();
            // Query strings are unescaped before matching, and only events carrying this run's
            // email hash are kept.
            var recorded = JsonDocument.Parse(await http.GetStringAsync(backend + "/taguchi/events")).RootElement
                .EnumerateArray().Select(e => Uri.UnescapeDataString(e.GetProperty("Query").GetString()))
                .Where(query => query.Contains("email_hash=" + emailHash)).ToList();
            Assert.Equal(2, recorded.Count);
            // Recorded order matters: the app-open event with the organization id comes first,
            // then the location view naming Harbour.
            Assert.Contains("organization_id=77", recorded[0]);
            Assert.Contains("event=o", recorded[0]);
            Assert.Contains("Application", recorded[0]);
            Assert.Contains("event=v", recorded[1]);
            Assert.Contains("Harbour", recorded[1]);
            Assert.Empty(LoggedErrors);
        }
    }
}
