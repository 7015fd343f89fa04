/*
 * Filter for listing models by status: active, inactive or all.
 */
namespace ApiService.DTO.Enums
{
    public enum ModelStatusFilter
    {
        Active,
        Inactive,
        All
    }

}
