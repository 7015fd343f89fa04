/*
 * A customer survey definition with its type, status, trigger event and targeted customers, and
 * its questions, each of which lists its own response options.
 */
using System.Collections.Generic;
using ApiService.DTO.Enums;

namespace ApiService.DTO.CustomerSurvey
{
    public class CustomerSurveyModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public CustomerSurveyType SurveyType { get; set; }

        public CustomerSurveyStatusType Status { get; set; }

        public CustomerSurveyTriggerEvent TriggerEvent { get; set; }

        public CustomerSurveyTargetedCustomers TargetedCustomers { get; set; }

        public IEnumerable<CustomerSurveyQuestionModel> Questions { get; set; }
    }
}
