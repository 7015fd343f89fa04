/*
 * Turns the geolocator's PositionChanged event into a behavior subject and filters what it
 * publishes: while the geolocator is not listening every value becomes null, and repeats are
 * dropped. Disposing unhooks the event.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using NORRATEC.Extensions.Subjects;
using Plugin.Geolocator.Abstractions;

namespace NORRATEC.Services.Subjects
{
    public sealed class PositionChangedSubject : NorratecBehaviorSubject<Position>
    {
        private readonly IDisposable _positionChangedSubscription;
        private readonly IGeolocator _geolocator;
        private bool _isDisposed;

        /// <summary>
        /// Publishes every position the geolocator reports while it listens.
        /// </summary>
        public PositionChangedSubject(IGeolocator geolocator)
            : base(null)
        {
            _geolocator = geolocator;
            _positionChangedSubscription = Observable
                .FromEventPattern<PositionEventArgs>(h => _geolocator.PositionChanged += h, h => _geolocator.PositionChanged -= h)
                .Subscribe(e => OnNext(e.EventArgs.Position));
        }

        public bool IsTrackingDevicePosition => _geolocator.IsListening;

        public override void OnNext(Position position)
        {
            if (!IsTrackingDevicePosition)
            {
                // Once the geolocator stops, values become null, and after one null is published
                // further ones are dropped.
                position = null;
            }

            // Example: current 50.000000, 8.000000 and new 50.000004, 8.000009 differ by under
            // 0.00001 on both axes and are dropped; a change of 0.00002 on either axis is
            // published.
            if ((Value == null && position == null)
                || (Value != null && position != null && (Math.Abs((position.Longitude - Value.Longitude)) < 0.00001) && Math.Abs((position.Latitude - Value.Latitude)) < 0.00001))
            {
                return;
            }

            base.OnNext(position);
        }

        protected override void Dispose(bool disposing)
        {
            // The flag keeps the event subscription from being disposed twice; the base dispose
            // still runs each time.
            if (!_isDisposed)
            {
                if (disposing)
                {
                    _positionChangedSubscription.Dispose();
                }

                _isDisposed = true;
            }

            base.Dispose(disposing);
        }
    }
}
