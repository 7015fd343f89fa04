/*
 * Payment kinds numbered from 1, so the default value 0 matches none.
 */
namespace NORRATEC.Interfaces.Enums
{
    public enum AnalyticsPaymentType
    {
        CreditCard = 1,
        ApplePay = 2,
        GooglePay = 3,
    }
}
