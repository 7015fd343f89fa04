// Stand-in for Mono.Android (Android.OS.BuildVersionCodes): Android API levels.
namespace Android.OS
{
    public enum BuildVersionCodes
    {
        N = 24,
        O = 26,
        S = 31
    }
}
