/*
 * Content states; Enabled is an alias of Active, so both equal 1.
 */
namespace ApiService.DTO.Enums
{
    public enum LoyaltyAppContentStatusType
    {
        WorkingCopy,
        Active,
        Inactive,
        Deleted,
        Enabled = Active
    }
}
