/*
 * Tells the caller whether a gift card top-up succeeded.
 */
namespace ApiService.DTO.AccountProvider
{
    public class GiftCardAccountTopUpResponseModel
    {
        public bool IsSuccess { get; set; }
    }
}
