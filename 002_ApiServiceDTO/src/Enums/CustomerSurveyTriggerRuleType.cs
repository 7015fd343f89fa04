/*
 * Survey trigger rule kinds; TransactionCountRule is the sole value, at zero.
 */
namespace ApiService.DTO.Enums
{
    public enum CustomerSurveyTriggerRuleType
    {
        TransactionCountRule
    }
}
