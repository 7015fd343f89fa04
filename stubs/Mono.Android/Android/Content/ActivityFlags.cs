// Stand-in for Mono.Android (Android.Content.ActivityFlags): how an intent's activity is launched.
using System;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 0x04000000,
        NewTask = 0x10000000
    }
}
