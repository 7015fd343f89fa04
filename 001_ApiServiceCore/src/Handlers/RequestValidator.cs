/*
 * Checks a server certificate against a configured public key and accepts a match with either the
 * primary or the fallback key. PollyFactory installs ValidateServerCertificate as the certificate
 * callback of its client handler.
 */
namespace ApiService.Core.Handlers
{
  using System.Net.Http;
  using System.Security.Cryptography.X509Certificates;

  using ApiService.Core.Authentication;
  using ApiService.Core.Extensions;
  using ApiService.Core.Interfaces;

  public class RequestValidator : IRequestValidator
  {
    private readonly string _apiSslPublicKey;
    private readonly string _fallbackApiSslPublicKey;

    public RequestValidator(IAppAuthModel appAuthModel)
    {
      this._apiSslPublicKey = appAuthModel.ApiSslPublicKey;
      this._fallbackApiSslPublicKey = appAuthModel.FallbackApiSslPublicKey;
    }

    public bool ValidateServerCertificate(object sender, X509Certificate2 certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
    {
      if (certificate is null || string.IsNullOrEmpty(this._apiSslPublicKey))
      {
        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; // Default validation when we don't have certificate or we don't have a public key
      }

      // Here sslPolicyErrors is not consulted; the outcome rests only on the key checks, with the
      // primary key tried first.
      return certificate.Validate(this._apiSslPublicKey) || certificate.Validate(this._fallbackApiSslPublicKey);
    }
  }
}
