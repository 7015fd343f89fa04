/*
 * An introduction page with title and text; DisplayIndex gives its position and Status its content
 * status.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.LoyaltyApp
{
    public class LoyaltyAppIntroductionPageModel
    {
        public int Id { get; set; }

        public int DisplayIndex { get; set; }

        public string Title { get; set; }

        public string Text { get; set; }

        public LoyaltyAppContentStatusType Status { get; set; }
    }
}
