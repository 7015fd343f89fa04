/*
 * Survey states; WorkingCopy is zero, so it is the default for an unset value.
 */
namespace ApiService.DTO.Enums
{
    public enum CustomerSurveyStatusType
    {
        WorkingCopy,
        Published,
        Hidden,
        Closed,
        Deleted
    }
}
