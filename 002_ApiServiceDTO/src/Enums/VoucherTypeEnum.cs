/*
 * Voucher kinds; UNAVAILABLE is zero, so an unset value reads as unavailable.
 */
namespace ApiService.DTO.Enums
{
    public enum VoucherTypeEnum
    {
        UNAVAILABLE,
        MENUFLOW,
        ADDPRODUCTS,
        FREEVALUE,
        BUYONEGETONEFREE,
        DISCOUNT
    }
}
