/*
 * Carries one flag saying whether the card details given for validation were valid.
 */
namespace ApiService.DTO.AccountProvider
{
    public class ValidateAccountResponseModel
    {
        public bool IsValid { get; set; }
    }
}
