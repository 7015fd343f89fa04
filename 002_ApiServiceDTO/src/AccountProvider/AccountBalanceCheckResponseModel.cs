/*
 * Carries the balance returned by an account balance check, as a decimal.
 */
namespace ApiService.DTO.AccountProvider
{
    public class AccountBalanceCheckResponseModel
    {
        public decimal Balance { get; set; }
    }
}
