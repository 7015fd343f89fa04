/*
 * Answer formats for a survey question, numbered from 1, so zero is unnamed.
 */
namespace ApiService.DTO.Enums
{
    public enum CustomerSurveyResponseType
    {
        MultiSelect = 1,
        Ratio,
        SingleSelect,
        FreeText
    }
}
