// Stand-in for Plugin.Geolocator (Plugin.Geolocator.Abstractions.Address): the reverse-geocoding
// result type. Callers only pass it on, so it carries no members yet.
namespace Plugin.Geolocator.Abstractions
{
    public class Address
    {
    }
}
