/*
 * Supplies a Polly factory, optionally built around a given HTTP message handler.
 */
using ApiService.Core.Factories;
using System.Net.Http;

namespace ApiService.Core.Interfaces
{
    public interface IRetryPolicyFactoryProvider
    {
        PollyFactory GetPollyFactory(HttpMessageHandler? handler = null);
    }
}
