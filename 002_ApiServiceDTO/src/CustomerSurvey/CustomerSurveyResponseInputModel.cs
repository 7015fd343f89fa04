using System.Collections.Generic;

namespace ApiService.DTO.CustomerSurvey
{
    /// <summary>
    /// A member's answers to a survey.
    /// </summary>
    public class CustomerSurveyResponseInputModel
    {
        public int SurveyId { get; set; }

        public long? TransactionId { get; set; }

        public IEnumerable<CustomerSurveyQuestionResponseModel> Responses { get; set; }
    }
}
