/*
 * Online order states with fixed int values; PendingFinalize is 7, so a numeric comparison puts it
 * after Canceled.
 */
namespace ApiService.DTO.Enums
{
    public enum OnlineOrderStatus : int
    {
        Created = 0,

        Validated = 1,

        SentToKitchen = 2,

        SentToSite = 3,

        ReceivedAtSite = 4,

        Finalized = 5,

        Canceled = 6,

        PendingFinalize = 7,
    }
}
