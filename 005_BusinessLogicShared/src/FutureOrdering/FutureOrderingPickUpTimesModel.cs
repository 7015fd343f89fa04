/*
 * Immutable pair of first and last pick-up times, stored as given; the constructor does not check
 * that the first precedes the last.
 */
using System;

namespace BusinessLogic.Shared.FutureOrdering
{
    public readonly struct FutureOrderingPickUpTimesModel
    {
        public DateTime FirstPickUpTime { get; }

        public DateTime LastPickUpTime { get; }

        public FutureOrderingPickUpTimesModel(DateTime firstPickUpTime, DateTime lastPickUpTime)
        {
            FirstPickUpTime = firstPickUpTime;
            LastPickUpTime = lastPickUpTime;
        }
    }
}
