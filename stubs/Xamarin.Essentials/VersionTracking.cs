// Stand-in for Xamarin.Essentials.VersionTracking: which builds of the app this device has run.
// As on the phone, the builds launched are kept in a file of the app's data folder; the current
// build is the installed package's version. The app asks once, at its start: a build not yet in the
// file is on its first launch, and joins the file, so its later starts are not.
using System;
using Android.App;

namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        private static readonly AppDataFile Builds = new AppDataFile("versiontracking.json");

        public static bool IsFirstLaunchForCurrentBuild
        {
            get
            {
                var context = Application.Context;
                var build = context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
                return Builds.Update(builds => builds.TryAdd(build, DateTime.UtcNow.ToString("o")));
            }
        }
    }
}
