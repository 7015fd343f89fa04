// Stand-in for Mono.Android (Android.Content.PM.PackageManager): the packages installed on the
// phone (the app, and the others the host installed).
namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        private PackageManager()
        {
        }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => AndroidDevice.GetPackageInfo(packageName);

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name)
            {
            }
        }
    }
}
