/*
 * Purchase analytics event holding the order id, decimal total price and tax, currency code, promo
 * code and the purchased item models, all passed with the Purchase type.
 */
using NORRATEC.Interfaces.Models.Analytics.Abstractions;
using NORRATEC.Interfaces.Enums;

namespace NORRATEC.Interfaces.Models.Analytics
{
    public record PurchaseNorratecAnalyticsEvent
    (
        long OrderId,
        decimal TotalPrice,
        decimal Tax,
        string CurrencyCode,
        string PromoCode,
        System.Collections.Generic.IEnumerable<NorratecAnalyticsEventItemModel> Items
    ) : NorratecAnalyticsEventBase(AnalyticsEventType.Purchase);
}
