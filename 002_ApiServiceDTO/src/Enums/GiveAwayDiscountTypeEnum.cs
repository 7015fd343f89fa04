/*
 * How a giveaway is priced: at a set price or with a percentage discount.
 */
namespace ApiService.DTO.Enums
{
    public enum GiveAwayDiscountTypeEnum
    {
        SetPrice,
        PercentageDiscount
    }
}
