// Stand-in for Plugin.Badge.CrossBadge: the entry point to the launcher icon badge.
using Plugin.Badge.Abstractions;

namespace Plugin.Badge
{
    public static class CrossBadge
    {
        public static IBadge Current { get; } = new Badge();
    }
}
