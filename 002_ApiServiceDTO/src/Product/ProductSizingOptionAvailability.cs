/*
 * Who may pick a sizing option; Available is an alias of NoLimitations, which is 0.
 */
namespace ApiService.DTO.Product
{
    public enum ProductSizingOptionAvailability
    {
        NoLimitations,
        AvailableOnlyForClerks,
        Available = NoLimitations,
    }
}
