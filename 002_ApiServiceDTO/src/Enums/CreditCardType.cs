/*
 * Card schemes and wallets; Unidentificated is an alias of Unknown, and both are zero, the
 * default.
 */
namespace ApiService.DTO.Enums
{
    public enum CreditCardType
    {
        Unknown,
        Visa,
        MasterCard,
        AmericanExpress,
        DinersClub,
        Discover,
        JCB,
        ApplePay,
        GooglePay,
        Unidentificated = Unknown
    }
}
