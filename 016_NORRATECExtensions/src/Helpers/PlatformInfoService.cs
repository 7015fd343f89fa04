/*
 * Reports the running device platform from Xamarin.Essentials DeviceInfo for IPlatformInfoService.
 */
using NORRATEC.Extensions.Interfaces;
using Xamarin.Essentials;

namespace NORRATEC.Extensions.Helpers
{
    public class PlatformInfoService : IPlatformInfoService
    {
        public DevicePlatform GetPlatformInfo() => DeviceInfo.Platform;
    }
}
