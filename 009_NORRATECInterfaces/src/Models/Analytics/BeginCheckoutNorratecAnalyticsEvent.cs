/*
 * Carries a begin-checkout analytics event with total price, currency, promo code and items, and
 * fixes the base event type to BeginCheckout.
 */
using System.Collections.Generic;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics
{
    public record BeginCheckoutNorratecAnalyticsEvent(
            decimal TotalPrice,
            string CurrencyCode,
            string PromoCode,
            IEnumerable<NorratecAnalyticsEventItemModel> Items)
        : NorratecAnalyticsEventBase(AnalyticsEventType.BeginCheckout);
}
