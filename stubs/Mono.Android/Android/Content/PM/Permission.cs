// Stand-in for Mono.Android (Android.Content.PM.Permission): a permission's state.
namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }
}
