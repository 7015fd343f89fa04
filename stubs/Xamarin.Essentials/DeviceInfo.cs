// Stand-in for Xamarin.Essentials.DeviceInfo. The host says which platform it plays (the Android
// host sets Android); until then the platform is Unknown.
namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static DevicePlatform Platform { get; set; } = DevicePlatform.Unknown;
    }
}
