// Stand-in for Plugin.Geolocator (Plugin.Geolocator.Abstractions.ListenerSettings): platform
// tuning of a listening session. The services pass none, so it carries no members.
namespace Plugin.Geolocator.Abstractions
{
    public class ListenerSettings
    {
    }
}
