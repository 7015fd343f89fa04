/*
 * Describes one answer option that belongs to a survey question.
 */
namespace ApiService.DTO.CustomerSurvey
{
    public class CustomerSurveyResponseOptionModel
    {
        public int Id { get; set; }
        /// <summary>
        /// Id of the question this option belongs to.
        /// </summary>
        public int SurveyQuestionId { get; set; }
        public string ResponseOption { get; set; }
        public int ResponseIndex { get; set; }
    }
}
