/*
 * Loyalty app platform: Mobile, at zero and so the default, or Web.
 */
namespace ApiService.DTO.Enums
{
    public enum LoyaltyAppType
    {
        Mobile,
        Web
    }
}
