// Stand-in for Plugin.Badge.Abstractions.IBadge: the number shown on the app's launcher icon.
namespace Plugin.Badge.Abstractions
{
    public interface IBadge
    {
        void ClearBadge();
    }
}
