using System.Collections.Generic;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics
{
    /// <summary>
    /// Analytics event : View Item.
    /// </summary>
    public record ViewItemNorratecAnalyticsEvent(
         decimal Price,
         string CurrencyCode,
         IEnumerable<NorratecAnalyticsEventItemModel> Items)
        : NorratecAnalyticsEventBase(AnalyticsEventType.ViewItem);
}
