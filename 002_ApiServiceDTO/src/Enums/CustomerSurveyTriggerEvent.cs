/*
 * Events that can trigger a survey: app opened, order placed, or order finalized.
 */
namespace ApiService.DTO.Enums
{
    public enum CustomerSurveyTriggerEvent
    {
        AppOpened,
        OrderPlaced,
        OrderFinalized
    }
}
