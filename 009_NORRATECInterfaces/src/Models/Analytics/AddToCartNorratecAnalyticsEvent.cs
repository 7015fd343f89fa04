/*
 * Carries an add-to-cart analytics event with price, currency and items, and fixes the base event
 * type to AddToCart.
 */
using System.Collections.Generic;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics
{
    public record AddToCartNorratecAnalyticsEvent(
            decimal Price,
            string CurrencyCode,
            IEnumerable<NorratecAnalyticsEventItemModel> Items)
        : NorratecAnalyticsEventBase(AnalyticsEventType.AddToCart);
}
