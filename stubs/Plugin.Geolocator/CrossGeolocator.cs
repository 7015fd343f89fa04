// Stand-in for Plugin.Geolocator (CrossGeolocator): the shared geolocator of the device.
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator
{
    public static class CrossGeolocator
    {
        public static IGeolocator Current { get; } = new DeviceGeolocator();
    }
}
