/*
 * How an order is paid; Unknown is zero and so the default.
 */
namespace ApiService.DTO.Enums
{
    public enum PaymentType
    {
        Unknown = 0,

        AccountCharge = 1,

        Eftpos,

        FreeValueVocher,

        GiftCard,
    }
}
