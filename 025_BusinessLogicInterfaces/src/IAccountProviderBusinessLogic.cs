/*
 * Tops up an account by credit card; the task returns no value and no ServiceResult.
 */
using System.Threading.Tasks;
using ApiService.DTO.AccountProvider;

namespace BusinessLogic.Interfaces
{
    public interface IAccountProviderBusinessLogic
    {
        Task TopUpWithCreditCardAsync(CreditCardAccountTopUpBusinessModel payload);
    }
}
