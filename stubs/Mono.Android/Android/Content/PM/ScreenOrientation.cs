// Stand-in for Mono.Android (Android.Content.PM.ScreenOrientation): an activity's orientation.
namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Locked = 14
    }
}
