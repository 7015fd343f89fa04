// Stand-in for Plugin.Geolocator (Plugin.Geolocator.Abstractions.PositionEventArgs): the new
// position a listening geolocator reports.
using System;

namespace Plugin.Geolocator.Abstractions
{
    public class PositionEventArgs : EventArgs
    {
        public PositionEventArgs(Position position)
        {
            Position = position ?? throw new ArgumentNullException(nameof(position));
        }

        public Position Position { get; }
    }
}
