/*
 * Which item a special price picks: the most or the least expensive.
 */
namespace ApiService.DTO.Enums
{
    public enum SpecialPriceSelectionRule
    {
        MostExpensive,
        LeastExpensive
    }
}
