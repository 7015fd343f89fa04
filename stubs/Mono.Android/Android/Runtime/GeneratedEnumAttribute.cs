// Stand-in for Mono.Android (Android.Runtime.GeneratedEnumAttribute): marks a parameter whose
// Java int the binding turned into an enum.
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}
