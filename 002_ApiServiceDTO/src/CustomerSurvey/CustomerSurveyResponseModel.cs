/*
 * One survey submission linked by SurveyId; MemberId is nullable, so a response can be held with
 * no member, and Responses holds the per-question answers.
 */
using System;
using System.Collections.Generic;

namespace ApiService.DTO.CustomerSurvey
{
    public class CustomerSurveyResponseModel
    {
        public int Id { get; set; }

        public int SurveyId { get; set; }

        public long? MemberId { get; set; }

        public DateTime AddedDate { get; set; }

        public IEnumerable<CustomerSurveyQuestionResponseModel> Responses { get; set; }
    }
}
