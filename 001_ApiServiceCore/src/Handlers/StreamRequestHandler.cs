/*
 * Downloads a resource as a stream through a per-host Flurl client. It wraps the outcome in a
 * NorratecDownloadResult carrying the URI, the status, and either the stream or the exception. The
 * Uri overload converts to a Flurl Url and delegates. Unlike RequestHandler, no JWT token is set
 * and relative URLs are not resolved here. Timeouts, cancellations and other failures become
 * results in the same way as there.
 */
namespace ApiService.Core.Handlers;

using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using ApiService.Common.Enums;
using ApiService.Common.Extensions;
using ApiService.Core.Abstractions;
using ApiService.Core.Authentication;
using ApiService.Core.Extensions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;

using Flurl;
using Flurl.Http;
using Flurl.Http.Configuration;

using NORRATEC.Extensions.Helpers;
using NORRATEC.Logging.Abstractions;

using Newtonsoft.Json;

/// <summary>
/// Server call using Flurl - POST/GET request following the given model.
/// </summary>
public class StreamRequestHandler : RequestHandlerBase, IStreamRequestHandler
{
  private readonly IFlurlClientFactory _clientFactory;

  public StreamRequestHandler(IFlurlClientFactory clientFactory, ILogger logger, AsyncHelper asyncHelper, ISslCertificateErrorHandler sslCertificateErrorHandler, IAppAuthModel appAuthModel)
      : base(logger, appAuthModel, asyncHelper, sslCertificateErrorHandler)
  {
    _clientFactory = clientFactory;
  }

  public async Task<NorratecDownloadResult> GetAsync(Uri url, CancellationToken cancellationToken = default)
  {
    return await GetAsync(new Url(url), cancellationToken);
  }

  public async Task<NorratecDownloadResult> GetAsync(Url url, CancellationToken cancellationToken)
  {
    var verb = HttpMethod.Get;
    // Stays UnknownError if the failure happens before a response arrives.
    var statusCode = HttpResponseStatusCode.UnknownError;
    try
    {
      var domainClient = _clientFactory.Get(url.Host);
      var request = domainClient.CreateRequest(url);
      var response = await _asyncHelper.ExecuteTaskOnThreadPoolAsync(
          () => request.SendAsync(verb, cancellationToken: cancellationToken));

      statusCode = (HttpResponseStatusCode)response.StatusCode;
      Stream responseStream = null;
      // The stream is opened only for valid codes; otherwise the result carries a null stream with
      // the status.
      if (statusCode.IsValidResponseCode())
      {
        responseStream = await response.GetStreamAsync();
      }

      // Without a debugger the result returns at once, and the raw content is not read.
      if (!Debugger.IsAttached)
      {
        return new NorratecDownloadResult(url.ToUri(), statusCode, responseStream);
      }

      var rawContent = await response.GetRawContentAsync();
      // The response's media type is logged where RequestHandler logs the request body.
      LogRequest(verb.Method, url, response.ResponseMessage.Content.Headers.ContentType?.MediaType, statusCode, rawContent);
      return new NorratecDownloadResult(url.ToUri(), statusCode, responseStream, rawContent);
    }
    catch (FlurlHttpTimeoutException)
    {
      // A timeout reports RequestTimeout regardless of the captured status.
      return new NorratecDownloadResult(url.ToUri(), HttpResponseStatusCode.RequestTimeout);
    }
    catch (Exception ex) when (cancellationToken.IsCancellationRequested)
    {
      // When cancellation was requested, the exception is returned without the SSL check.
      return new NorratecDownloadResult(url.ToUri(), statusCode, ex);
    }
    catch (Exception ex)
    {
      // Other failures go to HandlePotentialSslIssue, then return with the last known status.
      HandlePotentialSslIssue(ex);
      return new NorratecDownloadResult(url.ToUri(), statusCode, ex);
    }
  }
}
