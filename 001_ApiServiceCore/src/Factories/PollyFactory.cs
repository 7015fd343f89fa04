/*
 * Builds the HTTP message handler that Flurl clients send through. It takes the injected handler,
 * or the base default when none is given. When that handler is an HttpClientHandler, it sets a
 * proxy and a certificate callback on it. It then wraps the handler in a PollyHandler so that
 * every send runs under the given policy. The certificate validator is created once, in the
 * constructor.
 */
namespace ApiService.Core.Factories
{
  using System.Net;
  using System.Net.Http;

  using ApiService.Core.Authentication;
  using ApiService.Core.Handlers;
  using ApiService.Core.Interfaces;

  using Flurl.Http.Configuration;

  using Polly;

  /// <summary>
  /// Factory for cloud client.
  /// </summary>
  public class PollyFactory : DefaultHttpClientFactory
  {
    private readonly IAppAuthModel _appAuthModel;
    private readonly IRequestValidator _requestValidator;
    private readonly IAsyncPolicy<HttpResponseMessage> _policy;
    private readonly HttpMessageHandler _handler;

    /// <summary>
    /// Initializes a new instance of the <see cref="PollyFactory"/> class.
    /// </summary>
    /// <param name="policy">Polly policy.</param>
    /// <param name="appAuthModel">The app autmodel.</param>
    /// <param name="handler">HTTP message handler.</param>
    public PollyFactory(IAsyncPolicy<HttpResponseMessage> policy, IAppAuthModel appAuthModel, HttpMessageHandler handler = null)
    {
      _policy = policy;
      _appAuthModel = appAuthModel;
      _handler = handler;
      // The validator exists only when ApiSslPublicKey is non-empty; otherwise _requestValidator
      // stays null and no certificate callback is set.
      if (!string.IsNullOrEmpty(appAuthModel.ApiSslPublicKey))
      {
        this._requestValidator = new RequestValidator(appAuthModel);
      }
    }

    public override HttpMessageHandler CreateMessageHandler()
    {
      var httpMessageHandler = _handler ?? base.CreateMessageHandler();
      // Only HttpClientHandler exposes proxy and certificate settings; any other handler type is
      // wrapped unchanged.
      var clientHandler = httpMessageHandler as HttpClientHandler;
      if (clientHandler is not null)
      {
        // The proxy is set only if a host is given and the port parses as an int: a port of "8080"
        // gives WebProxy(host, 8080), while "" or "abc" leaves the handler's proxy settings
        // untouched.
        if (!string.IsNullOrEmpty(_appAuthModel.ProxyHost) && int.TryParse(_appAuthModel.ProxyPort, out var proxyPort))
        {
          clientHandler.Proxy = new WebProxy(_appAuthModel.ProxyHost, proxyPort);
          clientHandler.UseProxy = true;
        }

        if (_requestValidator is not null)
        {
          clientHandler.ServerCertificateCustomValidationCallback = this._requestValidator.ValidateServerCertificate;
        }
      }

      // The policy handler is outermost, so the policy runs around each send through the
      // configured inner handler.
      return new PollyHandler(_policy) { InnerHandler = httpMessageHandler };
    }
  }
}
