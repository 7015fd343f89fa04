/*
 * Analytics event kinds numbered from 1, so the default value 0 names no member.
 */
namespace NORRATEC.Interfaces.Enums
{
    public enum AnalyticsEventType
    {
        Login = 1,
        Purchase = 2,
        LocationSearch = 3,
        OnlineMenuSearch = 4,
        SignUp = 5,
        AddToCart = 6,
        BeginCheckout = 7,
        RemoveFromCart = 8,
        ViewCart = 9,
        ViewItem = 10,
        ViewPromotion = 11,
        ScreenView = 12,
        OnlineMenuOpened = 13,
        PromotionItemAddedToCart = 14,
        /// <summary>
        /// DeleteAccount and AddPaymentInfo have no explicit value, so they become 15 and 16.
        /// </summary>
        DeleteAccount,
        AddPaymentInfo
    }
}
