/*
 * Translates the app's analytics records into what Firebase Analytics receives. One switch maps
 * the event-type enum to an event-name constant, and the other matches the record's runtime type
 * to build its parameter list. Cart-style events share one builder, and every list of ordered
 * items becomes a single "items" parameter holding one six-field parameter array per item. Login
 * and DeleteAccount send no parameters. A null record or an unmatched type throws
 * ArgumentOutOfRangeException, with the record's EventType, or null, as the actual value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NORRATEC.Interfaces.Consts;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics
{
    /// <summary>
    /// Turns the analytics event records into a Firebase event name and its parameters. An event
    /// type or record without a mapping throws, which the analytics service logs.
    /// </summary>
    public static class AnalyticsEventExtensions
    {
        /// <summary>
        /// Each enum value needs an arm here. Its record class also needs its own arm in the
        /// parameter switch below, because that switch matches on the record type and not on this
        /// enum. Missing either throws ArgumentOutOfRangeException carrying the unmapped value.
        /// Every value is matched exactly once, so the order of the arms does not matter.
        /// </summary>
        public static string ToFirebaseAnalyticsEventName(this AnalyticsEventType eventType) =>
            eventType switch
            {
                AnalyticsEventType.Login => FirebaseAnalyticsEvents.Login,
                AnalyticsEventType.Purchase => FirebaseAnalyticsEvents.Purchase,
                AnalyticsEventType.LocationSearch => FirebaseAnalyticsEvents.LocationSearch,
                AnalyticsEventType.OnlineMenuSearch => FirebaseAnalyticsEvents.OnlineMenuSearch,
                AnalyticsEventType.SignUp => FirebaseAnalyticsEvents.SignUp,
                AnalyticsEventType.AddToCart => FirebaseAnalyticsEvents.AddToCart,
                AnalyticsEventType.BeginCheckout => FirebaseAnalyticsEvents.BeginCheckout,
                AnalyticsEventType.RemoveFromCart => FirebaseAnalyticsEvents.RemoveFromCart,
                AnalyticsEventType.ViewCart => FirebaseAnalyticsEvents.ViewCart,
                AnalyticsEventType.ViewItem => FirebaseAnalyticsEvents.ViewItem,
                AnalyticsEventType.ViewPromotion => FirebaseAnalyticsEvents.ViewPromotion,
                AnalyticsEventType.ScreenView => FirebaseAnalyticsEvents.ScreenView,
                AnalyticsEventType.OnlineMenuOpened => FirebaseAnalyticsEvents.OnlineMenuOpened,
                AnalyticsEventType.PromotionItemAddedToCart => FirebaseAnalyticsEvents.PromotionItemAddedToCart,
                AnalyticsEventType.DeleteAccount => FirebaseAnalyticsEvents.DeleteAccount,
                AnalyticsEventType.AddPaymentInfo => FirebaseAnalyticsEvents.AddPaymentInfo,
                _ => throw new ArgumentOutOfRangeException(nameof(eventType), eventType, null)
            };

        /// <summary>
        /// Whole numbers go as long and amounts as decimal, the value types a parameter holds.
        /// Items become one nested parameter list each, under "items".
        /// </summary>
        public static IEnumerable<FirebaseAnalyticsParameter> ToFirebaseAnalyticsParameters(this NorratecAnalyticsEventBase analyticsEvent) =>
            analyticsEvent switch
            {
                PurchaseNorratecAnalyticsEvent e => new[]
                {
                    new FirebaseAnalyticsParameter("transaction_id", e.OrderId),
                    new FirebaseAnalyticsParameter("value", e.TotalPrice),
                    new FirebaseAnalyticsParameter("tax", e.Tax),
                    new FirebaseAnalyticsParameter("currency", e.CurrencyCode),
                    new FirebaseAnalyticsParameter("coupon", e.PromoCode),
                    ToItemsParameter(e.Items)
                },
                AddToCartNorratecAnalyticsEvent e => ToCartParameters(e.Price, e.CurrencyCode, e.Items),
                RemoveFromCartNorratecAnalyticsEvent e => ToCartParameters(e.Price, e.CurrencyCode, e.Items),
                ViewCartNorratecAnalyticsEvent e => ToCartParameters(e.Price, e.CurrencyCode, e.Items),
                ViewItemNorratecAnalyticsEvent e => ToCartParameters(e.Price, e.CurrencyCode, e.Items),
                BeginCheckoutNorratecAnalyticsEvent e => new[]
                {
                    new FirebaseAnalyticsParameter("value", e.TotalPrice),
                    new FirebaseAnalyticsParameter("currency", e.CurrencyCode),
                    new FirebaseAnalyticsParameter("coupon", e.PromoCode),
                    ToItemsParameter(e.Items)
                },
                AddPaymentInfoNorratecAnalyticsEvent e => new[]
                {
                    new FirebaseAnalyticsParameter("payment_type", e.PaymentType.ToString()),
                    new FirebaseAnalyticsParameter("value", e.TotalPrice),
                    new FirebaseAnalyticsParameter("currency", e.CurrencyCode),
                    new FirebaseAnalyticsParameter("coupon", e.PromoCode),
                    ToItemsParameter(e.Items)
                },
                ViewPromotionNorratecAnalyticsEvent e => new[]
                {
                    new FirebaseAnalyticsParameter("promotion_id", e.PromotionId),
                    new FirebaseAnalyticsParameter("promotion_name", e.PromotionName),
                    ToItemsParameter(e.Items)
                },
                ScreenViewNorratecAnalyticsEvent e => new[]
                {
                    new FirebaseAnalyticsParameter("screen_name", e.ScreenName),
                    new FirebaseAnalyticsParameter("screen_class", e.ScreenClass)
                },
                LocationSearchNorratecAnalyticsEvent e => new[] { new FirebaseAnalyticsParameter("search_term", e.SearchText) },
                OnlineMenuSearchNorratecAnalyticsEvent e => new[] { new FirebaseAnalyticsParameter("search_term", e.SearchText) },
                SignUpNorratecAnalyticsEvent e => new[] { new FirebaseAnalyticsParameter("method", e.Method) },
                OnlineMenuOpenedNorratecAnalyticsEvent e => new[]
                {
                    new FirebaseAnalyticsParameter("location_id", e.LocationNo),
                    new FirebaseAnalyticsParameter("order_type_id", e.OrderTypeId),
                    new FirebaseAnalyticsParameter("pick_up_time", e.SelectedPickUpTime)
                },
                PromotionItemAddedToCart e => new[] { ToItemsParameter(new[] { e.Item }) },
                LoginNorratecAnalyticsEvent or DeleteAccountNorratecAnalyticsEvent => Array.Empty<FirebaseAnalyticsParameter>(),
                _ => throw new ArgumentOutOfRangeException(nameof(analyticsEvent), analyticsEvent?.EventType, null)
            };

        /// <summary>
        /// AddToCart, RemoveFromCart, ViewCart and ViewItem all send the same three parameters: the
        /// event's Price as "value", its currency code and the items list. For example, an
        /// AddToCart with Price 7.50 and two items gives value 7.50, the currency, and an "items"
        /// parameter holding two arrays. Price is passed on as given; nothing here multiplies it by
        /// the items' quantities.
        /// </summary>
        private static FirebaseAnalyticsParameter[] ToCartParameters(decimal price, string currencyCode,
            IEnumerable<NorratecAnalyticsEventItemModel> items) =>
            new[]
            {
                new FirebaseAnalyticsParameter("value", price),
                new FirebaseAnalyticsParameter("currency", currencyCode),
                ToItemsParameter(items)
            };

        /// <summary>
        /// The item sequence is enumerated once, here, by ToList, so the nested arrays are built
        /// when the parameters are made, and later additions to or removals from the source do not
        /// reach them. Each item becomes six parameters in a fixed order: id, name, price,
        /// quantity, location number and promo code. A PromotionItemAddedToCart wraps its one Item
        /// in an array to reuse this, giving an "items" list of length one. An empty sequence gives
        /// an empty list, and a null one makes Select throw ArgumentNullException.
        /// </summary>
        private static FirebaseAnalyticsParameter ToItemsParameter(IEnumerable<NorratecAnalyticsEventItemModel> items) =>
            new FirebaseAnalyticsParameter("items", items.Select(item => new[]
            {
                new FirebaseAnalyticsParameter("item_id", item.Id),
                new FirebaseAnalyticsParameter("item_name", item.Name),
                new FirebaseAnalyticsParameter("price", item.Price),
                new FirebaseAnalyticsParameter("quantity", item.Quantity),
                new FirebaseAnalyticsParameter("location_id", item.LocationNo),
                new FirebaseAnalyticsParameter("coupon", item.PromoCode)
            }).ToList());
    }
}
