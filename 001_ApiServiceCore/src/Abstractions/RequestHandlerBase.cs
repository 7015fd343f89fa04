/*
 * Formats and writes API request logs and reacts to TLS authentication failures on behalf of
 * concrete request handlers. The logger, async helper and certificate error handler come in
 * through the constructor. Certificate pinning counts as enabled when the auth model carries a
 * non-empty SSL public key, and that same flag stops request logging unless a debugger is
 * attached.
 */
using System;
using System.Net.Http;
using System.Security.Authentication;
using System.Text;
using ApiService.Common.Enums;
using ApiService.Common.Extensions;
using ApiService.Core.Authentication;
using ApiService.Core.Interfaces;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Logging.Abstractions;

namespace ApiService.Core.Abstractions
{
    public abstract class RequestHandlerBase
    {
        protected readonly ILogger _logger;
        protected readonly AsyncHelper _asyncHelper;
        protected readonly bool _isCertificatePinningEnabled;
        private readonly ISslCertificateErrorHandler _sslCertificateErrorHandler;

        protected RequestHandlerBase(ILogger logger, IAppAuthModel appAuthModel, AsyncHelper asyncHelper, ISslCertificateErrorHandler sslCertificateErrorHandler)
        {
            _logger = logger;
            _asyncHelper = asyncHelper;
            _sslCertificateErrorHandler = sslCertificateErrorHandler;

            // Computed once at construction, so a null or empty ApiSslPublicKey keeps pinning off
            // for the handler's whole lifetime.
            _isCertificatePinningEnabled = !string.IsNullOrEmpty(appAuthModel.ApiSslPublicKey);
        }

        protected void LogRequest(string verb, string query, string? serializedData, HttpResponseStatusCode? responseCode, string? rawString)
        {
            // Logging is skipped only when pinning is on and no debugger is attached, so with
            // pinning off requests are logged in every run.
            if (!System.Diagnostics.Debugger.IsAttached && _isCertificatePinningEnabled)
            {
                return;
            }

            var logString = new StringBuilder("[NORRATEC][ApiRequest]");

            // A null responseCode adds no Error tag; the tag appears only for a code that is
            // present and that IsValidResponseCode rejects.
            if (responseCode.HasValue && !responseCode.Value.IsValidResponseCode())
            {
                logString.Append("[Error]");
            }

            // A null nullable code formats as an empty string, which leaves an empty column
            // between the verb and the query.
            logString.AppendLine(string.Empty).Append('\t').Append(verb).Append('\t').Append(responseCode.ToString()).Append('\t').AppendLine(query);

            if (!string.IsNullOrEmpty(serializedData))
            {
                logString.Append('\t').Append("Payload:").Append('\t').AppendLine(serializedData);
            }

            if (!string.IsNullOrEmpty(rawString))
            {
                logString.Append('\t').Append("Response:").Append('\t').AppendLine(rawString);
            }

            _logger.RawLog(logString.ToString());
        }

        protected void HandlePotentialSslIssue(Exception ex)
        {
            // Matches only the chain ex, then HttpRequestException, then AuthenticationException;
            // an HttpRequestException passed in directly as ex does not match.
            if (ex.InnerException is HttpRequestException { InnerException: AuthenticationException })
            {
                // Started without awaiting, so the caller goes on at once while the certificate
                // error handling runs.
                _asyncHelper.FireTaskAndForget(() => _sslCertificateErrorHandler.HandleAsync(), AsyncMode.Cancellable);
            }
        }
    }
}
