/*
 * Price change kinds with aliases: NoChange equals None, Dollar equals Amount, and NewDollar
 * equals SetPrice.
 */
namespace ApiService.DTO.Enums
{
    public enum PriceChangeMode
    {
        None = 0,
        Amount = 1,
        Percentage = 2,
        SetPrice = 3,
        NoChange = None,
        Dollar = Amount,
        NewDollar = SetPrice,
    }
}
