/*
 * Which item goes free: cheapest first, most expensive first, or the second most expensive.
 */
namespace ApiService.DTO.Enums
{
    public enum GiveForFreeOrder
    {
        LeastExpensiveFirst,
        MostExpensiveFirst,
        SecondMostExpensive
    }
}
