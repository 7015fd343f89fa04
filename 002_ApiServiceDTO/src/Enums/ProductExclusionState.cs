/*
 * Product availability; None, Enabled and InStock are all aliases of Available, which is 0.
 */
namespace ApiService.DTO.Enums
{
    public enum ProductExclusionState
    {
        Available = 0,
        Unavailable = 1,
        SoldOut = 2,
        None = Available,
        Enabled = Available,
        InStock = Available,
    }
}
