/*
 * Loyalty program kinds numbered from 1: HotDrink is 1, ColdDrink 2 and Bread 3.
 */
namespace ApiService.DTO.Enums
{
    public enum LoyaltyProgramType
    {
        HotDrink = 1,
        ColdDrink,
        Bread
    }
}
