/*
 * Analytics event for a promotion item added to the cart; it wraps a single item model and is
 * typed PromotionItemAddedToCart.
 */
using NORRATEC.Interfaces.Models.Analytics.Abstractions;
using NORRATEC.Interfaces.Enums;

namespace NORRATEC.Interfaces.Models.Analytics
{
    public record PromotionItemAddedToCart
    (
        NorratecAnalyticsEventItemModel Item
    ) : NorratecAnalyticsEventBase(AnalyticsEventType.PromotionItemAddedToCart);
}
