// Stand-in for Xamarin.Forms.Maps (Xamarin.Forms.Maps.Position): a point on the globe in degrees.
namespace Xamarin.Forms.Maps
{
    public readonly struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }
}
