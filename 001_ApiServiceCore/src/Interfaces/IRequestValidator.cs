using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace ApiService.Core.Interfaces
{
    /// <summary>
    /// Custom server certificate check used during the TLS handshake.
    /// </summary>
    public interface IRequestValidator
    {
        /// <summary>
        /// Validates that the server certificate is valid.
        /// </summary>
        /// <seealso cref="ValidateServerCertificate"/>
        /// <param name="sender">The sender.</param>
        /// <param name="certificate">The certificate.</param>
        /// <param name="chain">The chain.</param>
        /// <param name="sslPolicyErrors">The SSL policy errors.</param>
        /// <returns><c>true</c> if [is server certificate valid] [the specified sender]; otherwise, <c>false</c>.</returns>
        bool ValidateServerCertificate(object sender, X509Certificate2 certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors);
    }
}
