/*
 * Pairs an assignment record's own Id with the Id of its survey.
 */
namespace ApiService.DTO.CustomerSurvey
{
    public class CustomerSurveyAssignmentResponseModel
    {
        public int Id { get; set; }
        public int SurveyId { get; set; }
    }
}
