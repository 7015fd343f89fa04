// Stand-in for Mono.Android (Android.OS.Build): the phone's Android version (the host sets it
// through Instrumentation.SetSdkInt; Android 14 by default).
namespace Android.OS
{
    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => AndroidDevice.SdkInt;
        }
    }
}
