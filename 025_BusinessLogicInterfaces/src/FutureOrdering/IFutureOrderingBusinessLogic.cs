/*
 * Gets future-ordering pick-up times for a location; the result may be null.
 */
using BusinessLogic.Shared.FutureOrdering;

namespace BusinessLogic.Interfaces.FutureOrdering
{
    public interface IFutureOrderingBusinessLogic
    {
        FutureOrderingPickUpTimesModel? GetFutureOrderingTimes(IFutureOrderingLocation location);
    }
}
