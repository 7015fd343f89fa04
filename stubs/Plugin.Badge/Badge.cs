// Stand-in for the Plugin.Badge implementation. A headless host has no launcher icon, so there is
// never a badge number to clear.
using Plugin.Badge.Abstractions;

namespace Plugin.Badge
{
    public sealed class Badge : IBadge
    {
        public void ClearBadge()
        {
        }
    }
}
