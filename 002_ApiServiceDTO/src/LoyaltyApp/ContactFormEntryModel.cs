namespace ApiService.DTO.LoyaltyApp
{
    /// <summary>
    /// A message sent through the app's contact form.
    /// </summary>
    public class ContactFormEntryModel
    {
        public int ReasonId { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public string Message { get; set; }
    }
}
