// Stand-in for Mono.Android (Android.App.ActivityAttribute): the manifest entry of an activity
// (the build writes it into AndroidManifest.xml; there is no manifest here).
using System;
using Android.Content.PM;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Theme { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }

        public bool MainLauncher { get; set; }
    }
}
