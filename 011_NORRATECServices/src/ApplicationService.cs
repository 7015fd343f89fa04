/*
 * Enforces a minimum app version that the loyalty API supplies for each platform. It fetches the
 * loyalty app model, picks the iOS or Android minimum, then asks LatestVersionService for the
 * store's latest version and the installed version. A blocking update popup appears only when the
 * installed build is below the minimum and the store already offers a build that meets it. Any
 * exception along the way is logged and swallowed, so callers never see a failure. This includes
 * an unsupported platform, an unparsable version string or a store lookup error.
 */
using ApiService.Common.DTO;
using ApiService.DTO.LoyaltyApp;
using ApiService.Interfaces;
using NORRATEC.Interfaces;
using NORRATEC.Logging.Abstractions;
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace NORRATEC.Services
{
    public class ApplicationService : IApplicationService
    {
        private readonly ILoyaltyAppService _loyaltyAppService;
        private readonly IUIInjectionService _uiInjectionService;
        private readonly ILogger _logger;

        public ApplicationService(ILoyaltyAppService loyaltyAppService, IUIInjectionService uiInjectionService, ILogger logger)
        {
            _loyaltyAppService = loyaltyAppService;
            _uiInjectionService = uiInjectionService;
            _logger = logger;
        }

        public async Task ValidateAppVersionAsync(string storeCountryIso2Code)
        {
            try
            {
                // A blank country code skips the whole check on every platform, even though only
                // iOS uses the code later.
                if (string.IsNullOrWhiteSpace(storeCountryIso2Code))
                {
                    return;
                }

                var loyaltyAppServiceResult = await _loyaltyAppService.GetLoyaltyAppAsync(CancellationToken.None);
                if (!loyaltyAppServiceResult.IsSuccess)
                {
                    return;
                }

                LoyaltyAppModel loyaltyApp = loyaltyAppServiceResult.Response;

                // Matches the runtime platform string; any platform other than iOS or Android
                // throws, and the catch below logs it.
                string minimumVersionString = Device.RuntimePlatform switch
                {
                    "iOS" => loyaltyApp.MinimumiOSVersion,
                    "Android" => loyaltyApp.MinimumDroidVersion,
                    _ => throw new PlatformNotSupportedException($"{Device.RuntimePlatform} is not supported."),
                };

                // A blank minimum means the API sets no floor for this platform, so no check is
                // made.
                if (string.IsNullOrWhiteSpace(minimumVersionString))
                {
                    return;
                }

                // System.Version needs two to four numeric parts: "2.5" parses, but "2" or "2.x"
                // throws and ends up logged.
                var minimumVersion = new Version(minimumVersionString);

                if (Device.RuntimePlatform == Device.iOS)
                {
                    // The store country is set only on iOS, just before the store lookup that
                    // follows.
                    LatestVersionService.Current.StoreCountryIso2Code = storeCountryIso2Code;
                }

                var latestStoreVersion = new Version(await LatestVersionService.Current.GetLatestStoreVersionAsync());
                var currentAppVersion = new Version(LatestVersionService.Current.InstalledVersion);

                // Example: installed 1.4, minimum 1.5 and store 1.6 shows the popup. With store
                // 1.4 nothing is shown, because updating could not reach the minimum.
                if (currentAppVersion < minimumVersion && latestStoreVersion >= minimumVersion)
                {
                    // This loop has no exit: the popup is shown again after each answer, so once
                    // entered the task completes only if a call throws.
                    do
                    {
                        var updateNow = await _uiInjectionService.ShowAppUpdatePopupAsync();
                        if (updateNow)
                        {
                            await LatestVersionService.Current.OpenStoreAsync();
                        }
                    }
                    while (true);
                }
            }
            catch (Exception ex)
            {
                _logger.Log(ex);
            }
        }
    }
}
