// Stand-in for Mono.Android (Android.Content.PM.PackageInfoFlags): what a package query adds; the
// app asks for none.
using System;

namespace Android.Content.PM
{
    [Flags]
    public enum PackageInfoFlags
    {
    }
}
