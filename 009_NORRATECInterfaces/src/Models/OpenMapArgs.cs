/*
 * Init-only arguments for opening a map: an address text and a geolocator Position.
 */
using Plugin.Geolocator.Abstractions;

namespace NORRATEC.Interfaces.Models
{
    public record OpenMapArgs
    {
        public string Address { get; init; }
        
        public Position Position { get; init; }
    }
}
