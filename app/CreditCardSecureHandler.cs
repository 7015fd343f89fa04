using System.Threading;
using System.Threading.Tasks;
using NORRATEC.Interfaces;

namespace NORRATEC.Start
{
    /// <summary>
    /// Opens the card issuer's 3-D Secure page in the browser for the member to confirm the card.
    /// </summary>
    public sealed class CreditCardSecureHandler : ICreditCardSecureHandler
    {
        private readonly IExternalBrowserService _externalBrowserService;

        public CreditCardSecureHandler(IExternalBrowserService externalBrowserService)
        {
            _externalBrowserService = externalBrowserService;
        }

        public Task HandleAsync(string url, CancellationToken cancellationToken) => _externalBrowserService.OpenAsync(url);
    }
}
