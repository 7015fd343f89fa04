using System.Collections.Generic;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics
{
    /// <summary>
    /// Analytics event : View Promotion.
    /// </summary>
    public record ViewPromotionNorratecAnalyticsEvent(
        int PromotionId,
        string PromotionName,
        IEnumerable<NorratecAnalyticsEventItemModel> Items) 
        : NorratecAnalyticsEventBase(AnalyticsEventType.ViewPromotion);
}
