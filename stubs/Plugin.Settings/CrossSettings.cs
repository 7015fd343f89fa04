// Stand-in for Plugin.Settings.CrossSettings: the entry point to the app's settings store. The
// store in the app's data folder works on every host, so it is always supported.
using Plugin.Settings.Abstractions;

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static bool IsSupported => true;

        public static ISettings Current { get; } = new Settings();
    }
}
