/*
 * Lowercase, underscore-separated analytics event-name strings, suitable as the string eventId
 * taken by the LogEvent methods. Every AnalyticsEventType member has a constant of the same name
 * here.
 */
namespace NORRATEC.Interfaces.Consts
{
    public class FirebaseAnalyticsEvents
    {
        /// <summary>
        /// Each value is const, so it is copied into calling assemblies at compile time. Changing a
        /// string means rebuilding those callers, or they keep sending the old name.
        /// </summary>
        public const string AddPaymentInfo = "add_payment_info";
        public const string AddShippingInfo = "add_shipping_info";
        public const string AddToCart = "add_to_cart";
        public const string AddToWishlist = "add_to_wishlist";
        public const string AdImpression = "ad_impression";
        public const string AppOpen = "app_open";
        public const string BeginCheckout = "begin_checkout";
        public const string CampaignDetails = "campaign_details";
        public const string EarnVirtualCurrency = "earn_virtual_currency";
        public const string GenerateLead = "generate_lead";
        public const string JoinGroup = "join_group";
        public const string LevelEnd = "level_end";
        public const string LevelStart = "level_start";
        public const string LevelUp = "level_up";
        public const string Login = "login";
        public const string PostScore = "post_score";
        public const string Purchase = "purchase";
        public const string Refund = "refund";
        public const string RemoveFromCart = "remove_from_cart";
        public const string ScreenView = "screen_view";
        public const string Search = "search";
        public const string SelectContent = "select_content";
        public const string SelectItem = "select_item";
        public const string SelectPromotion = "select_promotion";
        public const string Share = "share";
        public const string SignUp = "sign_up";
        public const string SpendVirtualCurrency = "spend_virtual_currency";
        public const string TutorialBegin = "tutorial_begin";
        public const string TutorialComplete = "tutorial_complete";
        public const string UnlockAchievement = "unlock_achievement";
        public const string ViewCart = "view_cart";
        public const string ViewItem = "view_item";
        public const string ViewItemList = "view_item_list";
        public const string ViewPromotion = "view_promotion";
        public const string ViewSearchResults = "view_search_results";
        /// <summary>
        /// From here the names describe this app's own actions, such as location and online-menu
        /// searches, promotion items added to the cart and account deletion.
        /// </summary>
        public const string LocationSearch = "location_search";
        public const string OnlineMenuSearch = "online_menu_search";
        public const string OnlineMenuOpened = "online_menu_opened";
        public const string PromotionItemAddedToCart = "promotion_item_added_to_cart";
        public const string DeleteAccount = "delete_account";
    }
}
