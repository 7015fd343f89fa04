/*
 * Mutable input for checking a card number and PIN against the given account provider.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.AccountProvider
{
    public class ValidateAccountBusinessModel
    {
        public string CardNumber { get; set; }
        public string Pin { get; set; }
        public AccountProviderType Provider { get; set; }
    }
}
