/*
 * Request to send a confirmation email for one online order.
 */
namespace ApiService.DTO.OnlineOrder
{
    public class OnlineOrderEmailConfirmationRequestModel
    {
        public long OnlineOrderId { get; set; }

        public int? LoyaltyMobileAppId { get; set; }
    }
}
