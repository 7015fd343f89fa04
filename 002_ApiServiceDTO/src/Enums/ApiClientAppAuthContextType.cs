/*
 * Client app contexts an API call can be authorised for; AllApps is zero, the default.
 */
namespace ApiService.DTO.Enums
{
    public enum ApiClientAppAuthContextType
    {
        AllApps,
        TaskApp,
        LoyaltyApp,
        OloApp,
        Integration
    }
}
