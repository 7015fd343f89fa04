// Stand-in for Mono.Android (Android.App.PendingIntentFlags).
using System;

namespace Android.App
{
    /// <summary>
    /// Only these four flags exist here.
    /// </summary>
    [Flags]
    public enum PendingIntentFlags
    {
        Mutable = 0x02000000,
        Immutable = 0x04000000,
        UpdateCurrent = 0x08000000,
        OneShot = 0x40000000
    }
}
