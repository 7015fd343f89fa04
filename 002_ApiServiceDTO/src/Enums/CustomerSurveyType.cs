/*
 * Marks a survey as an ordinary one or a template; Default is zero.
 */
namespace ApiService.DTO.Enums
{
    public enum CustomerSurveyType
    {
        Default,
        Template
    }
}
