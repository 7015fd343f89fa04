/*
 * Kinds of event handed to the Facebook event loggers, each tagged with a Description attribute
 * whose text matches the member's own name.
 */
using System.ComponentModel;

namespace NORRATEC.Interfaces.Enums
{
    public enum FacebookEventType
    {
        [Description("CompletedRegistration")]
        CompletedRegistration,
        [Description("Contact")]
        Contact,
        [Description("FindLocation")]
        FindLocation,
        [Description("ViewContent")]
        ViewContent,
        [Description("SubscribeMarketing")]
        SubscribeMarketing,
        [Description("AddToWishList")]
        AddToWishList,
        [Description("Login")]
        Login,
        /// <summary>
        /// No member has an explicit value, so they run from 0 (CompletedRegistration) to 7
        /// (SearchPage), and reordering them changes those numbers.
        /// </summary>
        [Description("SearchPage")]
        SearchPage
    }
}
