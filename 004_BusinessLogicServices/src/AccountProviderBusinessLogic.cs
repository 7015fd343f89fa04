/*
 * Tops up an account with a credit card in two steps: the account provider service starts the
 * top-up, then the credit card service confirms that the resulting transaction finished
 * successfully. The method returns nothing, so a failure reaches the caller only as an exception.
 */
using System.Threading.Tasks;
using ApiService.DTO.AccountProvider;
using ApiService.Interfaces;
using BusinessLogic.Interfaces;
using BusinessLogic.Services.Extensions;
using NORRATEC.Logging.Abstractions;
using ApiService.Common.Extensions;

namespace BusinessLogic.Services
{
    public class AccountProviderBusinessLogic : IAccountProviderBusinessLogic
    {
        private readonly ICreditCardService _creditCardService;
        private readonly IAccountProviderService _accountProviderService;
        private readonly ILogger _logger;

        public AccountProviderBusinessLogic(
            ICreditCardService creditCardService, 
            ILogger logger, IAccountProviderService accountProviderService)
        {
            _creditCardService = creditCardService;
            _logger = logger;
            _accountProviderService = accountProviderService;
        }

        public async Task TopUpWithCreditCardAsync(CreditCardAccountTopUpBusinessModel payload)
        {
            var createResultResponse = await _accountProviderService.TopUpWithCreditCardAsync(payload);
            // The result is checked here before Response is read, so a failed call stops the flow
            // before the TransactionId lookup.
            createResultResponse.ThrowIfFailed();
            var transactionId = createResultResponse.Response.TransactionId;
            await _creditCardService.EnsureTransactionStatusIsSuccessAsync(transactionId, _logger);
        }
    }
}
