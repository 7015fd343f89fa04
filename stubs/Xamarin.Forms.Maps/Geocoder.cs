// Stand-in for Xamarin.Forms.Maps (Xamarin.Forms.Maps.Geocoder): forward geocoding, which the
// platform answers from its map service. This machine has none: it knows only the places the host
// or a test adds with AddPlace, and finds those whose address holds the text asked for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms.Maps
{
    public class Geocoder
    {
        private static readonly object SyncRoot = new object();
        private static readonly List<KeyValuePair<string, Position>> Places = new List<KeyValuePair<string, Position>>();

        /// <summary>
        /// Host/test side: a place the map service can find by its address.
        /// </summary>
        public static void AddPlace(string address, Position position)
        {
            lock (SyncRoot)
            {
                Places.Add(new KeyValuePair<string, Position>(address, position));
            }
        }

        public static void ClearPlaces()
        {
            lock (SyncRoot)
            {
                Places.Clear();
            }
        }

        /// <summary>
        /// The places whose address contains the text (case-insensitive), an exact match first;
        /// none for a blank text.
        /// </summary>
        public Task<IEnumerable<Position>> GetPositionsForAddressAsync(string address)
        {
            var text = address?.Trim();
            if (string.IsNullOrEmpty(text))
            {
                return Task.FromResult(Enumerable.Empty<Position>());
            }

            lock (SyncRoot)
            {
                IEnumerable<Position> positions = Places
                    .Where(place => place.Key.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                    .OrderBy(place => string.Equals(place.Key, text, StringComparison.OrdinalIgnoreCase) ? 0 : 1)
                    .Select(place => place.Value)
                    .ToList();
                return Task.FromResult(positions);
            }
        }
    }
}
