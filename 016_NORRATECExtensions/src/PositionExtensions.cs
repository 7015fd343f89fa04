/*
 * Adds a distance calculation between two geolocator positions; it takes latitudes and longitudes
 * in degrees and returns kilometres.
 */
using System;
using Plugin.Geolocator.Abstractions;

namespace NORRATEC.Extensions
{
    public static class PositionExtensions
    {
        /// <summary>
        /// Mean Earth radius; it sets the unit of the result, so a different unit needs a different
        /// radius.
        /// </summary>
        private const double EarthRadiusKilometers = 6371;

        /// <summary>
        /// Great-circle distance in kilometres between two positions (haversine formula).
        /// </summary>
        public static double GetDistanceToTarget(this Position position, Position target)
        {
            var latitudeDelta = ToRadians(target.Latitude - position.Latitude);
            var longitudeDelta = ToRadians(target.Longitude - position.Longitude);

            var a = Math.Sin(latitudeDelta / 2) * Math.Sin(latitudeDelta / 2)
                    + Math.Cos(ToRadians(position.Latitude)) * Math.Cos(ToRadians(target.Latitude))
                    * Math.Sin(longitudeDelta / 2) * Math.Sin(longitudeDelta / 2);

            // Example: one degree of latitude along a meridian gives a central angle of pi/180,
            // about 111.19 km.
            return EarthRadiusKilometers * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        private static double ToRadians(double degrees) => degrees * Math.PI / 180;
    }
}
