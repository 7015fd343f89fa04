/*
 * Builds one Polly retry policy per provider and hands that same policy instance, with the stored
 * auth model and an optional message handler, to every PollyFactory it creates.
 */
using System;
using System.Net;
using System.Net.Http;
using ApiService.Core.Authentication;
using ApiService.Core.Factories;
using ApiService.Core.Interfaces;
using Polly;

namespace ApiService.Core.Policies
{
    /// <summary>
    /// Retries transient failures (no connection, a 5xx status or 408) up to three times, waiting
    /// 0.2, 0.4 and 0.8 seconds between the attempts.
    /// </summary>
    public class RetryPolicyFactoryProvider : IRetryPolicyFactoryProvider
    {
        public const int RetryCount = 3;

        private readonly IAppAuthModel _appAuthModel;
        private readonly IAsyncPolicy<HttpResponseMessage> _policy;

        public RetryPolicyFactoryProvider(IAppAuthModel appAuthModel)
        {
            _appAuthModel = appAuthModel;
            // Any status of 500 or more counts as a failure, not only 500 to 599, while other 4xx
            // codes such as 404 are returned to the caller without a retry.
            _policy = Policy
                .Handle<HttpRequestException>()
                .OrResult<HttpResponseMessage>(response => (int)response.StatusCode >= 500 || response.StatusCode == HttpStatusCode.RequestTimeout)
                .WaitAndRetryAsync(RetryCount, attempt => TimeSpan.FromMilliseconds(100 * Math.Pow(2, attempt)));
        }

        public PollyFactory GetPollyFactory(HttpMessageHandler handler = null) =>
            new PollyFactory(_policy, _appAuthModel, handler);
    }
}
