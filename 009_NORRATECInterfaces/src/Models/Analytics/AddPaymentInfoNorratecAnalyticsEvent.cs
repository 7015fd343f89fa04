/*
 * Carries the data of an add-payment-info analytics event and passes
 * AnalyticsEventType.AddPaymentInfo to the base record, which fixes the kind for this type.
 */
using System.Collections.Generic;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics
{
    public record AddPaymentInfoNorratecAnalyticsEvent(
            AnalyticsPaymentType PaymentType,
            decimal TotalPrice,
            string CurrencyCode,
            string PromoCode,
            IEnumerable<NorratecAnalyticsEventItemModel> Items)
        : NorratecAnalyticsEventBase(AnalyticsEventType.AddPaymentInfo);
}
