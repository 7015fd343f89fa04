/*
 * Outcome of checking a menu flow upsell: UpsellValidated at zero, or CannotActivateUpsell.
 */
namespace ApiService.DTO.Enums
{
    public enum MenuFlowUpsellValidationResult
    {
        UpsellValidated = 0,
        CannotActivateUpsell,
    }
}
