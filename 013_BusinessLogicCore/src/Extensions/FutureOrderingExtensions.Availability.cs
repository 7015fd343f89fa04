using BusinessLogic.Interfaces.FutureOrdering;

namespace BusinessLogic.Core.Extensions
{
    public static partial class FutureOrderingExtensions
    {
        /// <summary>
        /// True when the venue sets a window of days ahead for ordering, with the minimum not
        /// after the maximum.
        /// </summary>
        public static bool IsFutureOrderingAvailable(this IFutureOrderingLocation location)
        {
            return location.FutureOrderingMinDaysAhead.HasValue
                && location.FutureOrderingMaxDaysAhead.HasValue
                && location.FutureOrderingMinDaysAhead.Value <= location.FutureOrderingMaxDaysAhead.Value;
        }

        /// <summary>
        /// True when the order type is enabled for ordering ahead and sets its own window of days
        /// ahead, with the minimum not after the maximum.
        /// </summary>
        public static bool IsFutureOrderingAvailable(this IFutureOrderingOrderType orderType)
        {
            return orderType.IsEnabledForFutureOrdering
                && orderType.FutureOrderingMinDaysAhead.HasValue
                && orderType.FutureOrderingMaxDaysAhead.HasValue
                && orderType.FutureOrderingMinDaysAhead.Value <= orderType.FutureOrderingMaxDaysAhead.Value;
        }
    }
}
