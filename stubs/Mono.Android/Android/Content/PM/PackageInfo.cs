// Stand-in for Mono.Android (Android.Content.PM.PackageInfo): an installed package and its version.
namespace Android.Content.PM
{
    public class PackageInfo : Java.Lang.Object
    {
        internal PackageInfo(string versionName)
        {
            VersionName = versionName;
        }

        public string VersionName { get; }
    }
}
