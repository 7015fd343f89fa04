/*
 * Which customers a survey targets: everyone, registered members, or unregistered customers.
 */
namespace ApiService.DTO.Enums
{
    public enum CustomerSurveyTargetedCustomers
    {
        All,
        RegisteredMembersOnly,
        UnregisteredCustomersOnly
    }
}
