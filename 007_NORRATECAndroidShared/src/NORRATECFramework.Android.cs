/*
 * Provides an empty platform initialization hook and a file helper whose version property reads
 * the app's version name from the Android package manager.
 */
using Android.App;
using NORRATEC.Interfaces;

namespace NORRATEC.Android.Shared
{
    public static class NORRATECFramework
    {
        public static void Init()
        {
           
        }
    }

    public class FileHelper : IFileHelper
    {
        public string AppVersion
        {
            get
            {
                var pm = Application.Context.PackageManager;
                var pi = pm.GetPackageInfo(Application.Context.PackageName, 0);
                // A missing or whitespace version name falls back to the fixed placeholder below.
                if (!string.IsNullOrWhiteSpace(pi.VersionName))
                {
                    return pi.VersionName;
                }
                return "UNKNOWN VERSION";
            }
        }
    }
}
