// Stand-in for Xamarin.Forms.Platform.Android (Xamarin.Forms.Forms): the platform start that an
// activity calls before loading its Application. Headless, it sets the platform services, the
// device info and the system resources that Xamarin.Forms needs to create and run pages without
// a screen.
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        private static readonly object InitLock = new object();

        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// A second call (another activity, or the next test) finds the platform set and does
        /// nothing.
        /// </summary>
        public static void Init(Context activity, Bundle bundle)
        {
            lock (InitLock)
            {
                if (IsInitialized)
                {
                    return;
                }

                Device.PlatformServices = new HeadlessPlatformServices();
                Device.Info = new HeadlessDeviceInfo();
                Device.SetIdiom(TargetIdiom.Phone);
                DependencyService.Register<ISystemResourcesProvider, HeadlessSystemResourcesProvider>();

                IsInitialized = true;
            }
        }
    }
}
