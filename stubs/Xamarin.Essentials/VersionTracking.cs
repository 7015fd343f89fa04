// Stand-in for Xamarin.Essentials.VersionTracking: which builds of the app this device has run.
// Nothing is kept between runs on this host, so each process is the first launch of its build; the
// host or a test may say otherwise.
namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        public static bool IsFirstLaunchForCurrentBuild { get; set; } = true;
    }
}
