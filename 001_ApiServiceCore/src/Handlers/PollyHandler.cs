using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Polly;

namespace ApiService.Core.Handlers
{
    /// <summary>
    /// Sends every request through the policy, so a retry resends it through the inner handler.
    /// </summary>
    public class PollyHandler : DelegatingHandler
    {
        private readonly IAsyncPolicy<HttpResponseMessage> _policy;

        public PollyHandler(IAsyncPolicy<HttpResponseMessage> policy)
        {
            _policy = policy;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
            _policy.ExecuteAsync(ct => base.SendAsync(request, ct), cancellationToken);
    }
}
