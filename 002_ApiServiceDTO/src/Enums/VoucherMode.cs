/*
 * Whether a voucher can be redeemed once or many times.
 */
namespace ApiService.DTO.Enums
{
    public enum VoucherMode
    {
        SingleRedemption,
        MultipleRedemption,
    }
}
