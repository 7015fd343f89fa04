using Xamarin.Essentials;

namespace NORRATEC.Extensions.Interfaces
{
    /// <summary>
    /// Tells which platform the app runs on.
    /// </summary>
    public interface IPlatformInfoService
    {
        DevicePlatform GetPlatformInfo();
    }
}
