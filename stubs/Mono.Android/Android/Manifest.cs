// Stand-in for Mono.Android (Android.Manifest): the names of the platform's permissions.
namespace Android
{
    public sealed class Manifest
    {
        public static class Permission
        {
            public const string PostNotifications = "android.permission.POST_NOTIFICATIONS";
        }
    }
}
