// Stand-in for Plugin.Geolocator (Plugin.Geolocator.Abstractions.Position): a point on the
// globe in degrees, built with an object initializer by its callers.
namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
