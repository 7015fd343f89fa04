/*
 * Sets process-wide JSON and Flurl defaults. Configure changes static state, so every later
 * JsonConvert call and every Flurl client picks up these settings.
 */
using ApiService.Core.Interfaces;
using Flurl.Http;
using Flurl.Http.Configuration;
using Newtonsoft.Json;
using System;

namespace ApiService.Core.Configuration
{
    public class FlurlConfigurator : IFlurlConfigurator
    {
        private readonly IRetryPolicyFactoryProvider _retryPolicyFactoryProvider;

        public FlurlConfigurator(IRetryPolicyFactoryProvider retryPolicyFactoryProvider)
        {
            _retryPolicyFactoryProvider = retryPolicyFactoryProvider;
        }

        public void Configure()
        {
            // Null values are left out on write, and JSON members with no matching property are
            // ignored on read.
            JsonConvert.DefaultSettings = () => new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };
         
            // The lambda runs inside FlurlHttp.Configure and calls JsonConvert.DefaultSettings.
            // The assignment above must therefore come first, or that delegate would still be
            // unset.
            FlurlHttp.Configure(settings =>
            {
                settings.JsonSerializer = new NewtonsoftJsonSerializer(JsonConvert.DefaultSettings());
                settings.Timeout = TimeSpan.FromSeconds(60);
                // Every Flurl client then builds its HttpClient through the factory from the retry
                // policy provider.
                settings.HttpClientFactory = _retryPolicyFactoryProvider.GetPollyFactory();
            });
        }
    }
}
