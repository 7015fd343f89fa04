namespace ApiService.DTO.CustomerSurvey
{
    /// <summary>
    /// The answer to one question: a chosen option, or free text.
    /// </summary>
    public class CustomerSurveyQuestionResponseModel
    {
        public int SurveyQuestionId { get; set; }

        public int? ResponseOptionId { get; set; }

        public string ResponseText { get; set; }
    }
}
