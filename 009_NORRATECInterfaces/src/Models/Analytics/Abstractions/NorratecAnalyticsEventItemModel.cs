/*
 * A positional record with value equality; PromoCode defaults to null when omitted.
 */
namespace NORRATEC.Interfaces.Models.Analytics.Abstractions
{
    public record NorratecAnalyticsEventItemModel(
        long Id,
        string Name,
        decimal Price,
        int Quantity,
        int LocationNo,
        string PromoCode = null);
}
