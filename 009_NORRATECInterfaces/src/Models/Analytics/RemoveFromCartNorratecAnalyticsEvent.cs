/*
 * Remove-from-cart analytics event carrying a decimal price, the currency code for that price and
 * the removed item models, typed RemoveFromCart through the base record.
 */
using NORRATEC.Interfaces.Models.Analytics.Abstractions;
using NORRATEC.Interfaces.Enums;
using System.Collections.Generic;

namespace NORRATEC.Interfaces.Models.Analytics
{
    public record RemoveFromCartNorratecAnalyticsEvent
    (
        decimal Price,
        string CurrencyCode,
        IEnumerable<NorratecAnalyticsEventItemModel> Items
    ) : NorratecAnalyticsEventBase(AnalyticsEventType.RemoveFromCart);
}
