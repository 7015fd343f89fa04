using System.Collections.Generic;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics
{
    /// <summary>
    /// Analytics event : View Cart.
    /// </summary>
    public record ViewCartNorratecAnalyticsEvent(
        decimal Price,
        string CurrencyCode,
        IEnumerable<NorratecAnalyticsEventItemModel> Items) 
        : NorratecAnalyticsEventBase(AnalyticsEventType.ViewCart);
}
