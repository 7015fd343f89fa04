using System;

namespace BusinessLogic.Interfaces.FutureOrdering
{
    /// <summary>
    /// A venue that may take orders ahead, between FutureOrderingMinDaysAhead and FutureOrderingMaxDaysAhead days.
    /// </summary>
    public interface IFutureOrderingLocation : ILocationModel
    {
        int? FutureOrderingMinDaysAhead { get; }

        int? FutureOrderingMaxDaysAhead { get; }

        /// <summary>
        /// Time before opening from which orders can be placed ahead.
        /// </summary>
        TimeSpan OrderAheadBuffer { get; }
    }
}
