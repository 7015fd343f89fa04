using System;

namespace BusinessLogic.Interfaces.FutureOrdering
{
    /// <summary>
    /// Settings of the pickup window for orders placed ahead.
    /// </summary>
    public interface IFutureOrderingConfiguration
    {
        /// <summary>
        /// Longest length of the window from its first pickup time.
        /// </summary>
        TimeSpan OrderingTimeDuration { get; }

        /// <summary>
        /// Time before closing when the window ends.
        /// </summary>
        TimeSpan EndBuffer { get; }

        /// <summary>
        /// Time from now (or opening) to the first pickup time.
        /// </summary>
        TimeSpan StartBuffer { get; }

        /// <summary>
        /// Pickup time grid in minutes.
        /// </summary>
        int Interval { get; }
    }
}
