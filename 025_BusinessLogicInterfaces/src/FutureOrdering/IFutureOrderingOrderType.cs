/*
 * Whether an order type allows future ordering, with optional minimum and maximum days ahead.
 */
namespace BusinessLogic.Interfaces.FutureOrdering
{
    public interface IFutureOrderingOrderType
    {
        bool IsEnabledForFutureOrdering { get; }

        int? FutureOrderingMinDaysAhead { get; }

        int? FutureOrderingMaxDaysAhead { get; }
    }
}
