// Stand-in for Mono.Android (Android.App.NotificationImportance).
namespace Android.App
{
    public enum NotificationImportance
    {
        Default = 3
    }
}
