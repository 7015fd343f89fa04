namespace ApiService.DTO.CreditCard.Windcave
{
    /// <summary>
    /// Url is the address the card is tokenized at.
    /// </summary>
    public class WindcaveSettings
    {
        public string Url { get; set; }
    }
}
