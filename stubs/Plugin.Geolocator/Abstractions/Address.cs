// Stand-in for Plugin.Geolocator (Plugin.Geolocator.Abstractions.Address): a postal address at a
// point, the answer of reverse geocoding.
namespace Plugin.Geolocator.Abstractions
{
    public class Address
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string Thoroughfare { get; set; }

        public string Locality { get; set; }

        public string PostalCode { get; set; }

        public string CountryCode { get; set; }
    }
}
