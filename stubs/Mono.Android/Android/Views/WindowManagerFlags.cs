// Stand-in for Mono.Android (Android.Views.WindowManagerFlags).
using System;

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        Fullscreen = 0x00000400
    }
}
