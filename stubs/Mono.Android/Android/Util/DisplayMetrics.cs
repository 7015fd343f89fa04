// Stand-in for Mono.Android (Android.Util.DisplayMetrics): the screen's density, 3x (xxhdpi), as
// the headless Forms platform reports it.
namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; } = 3f;
    }
}
