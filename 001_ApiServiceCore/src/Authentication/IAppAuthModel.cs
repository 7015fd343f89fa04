/*
 * Holds the API connection settings: base URL, key, primary and fallback SSL public keys, and a
 * proxy host with its port given as a string.
 */
namespace ApiService.Core.Authentication
{
    public interface IAppAuthModel
    {
        string ApiUrl { get; }

        string ApiKey { get; }

        /// <summary>
        /// A non-empty value turns certificate pinning on in request handlers and limits their
        /// logging to debugger sessions.
        /// </summary>
        string ApiSslPublicKey { get; }

        string FallbackApiSslPublicKey { get; }

        string ProxyHost { get; }

        string ProxyPort { get; }
    }
}
