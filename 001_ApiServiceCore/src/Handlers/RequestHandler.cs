/*
 * Sends JSON requests to the API through per-host Flurl clients and turns each outcome into a
 * ServiceResult. The verb methods serialize their payload with Json.NET, and request-info objects
 * supply their own method, URL and serialized data. Both paths end in InternalExecuteRequestAsync.
 * That method resolves relative URLs against the authenticator's API URL, sets the JWT token,
 * sends on the thread pool, and reads the body only for valid status codes. Timeouts,
 * cancellations and other exceptions become results rather than thrown errors.
 */
namespace ApiService.Core.Handlers
{
  using System;
  using System.Diagnostics;
  using System.Net.Http;
  using System.Threading;
  using System.Threading.Tasks;

  using ApiService.Common.DTO;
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
  using Flurl.Http.Content;

  using NORRATEC.Extensions.Helpers;
  using NORRATEC.Logging.Abstractions;

  using Newtonsoft.Json;

  /// <summary>
  /// Server call using Flurl - POST/GET request following the given model.
  /// </summary>
  public sealed class RequestHandler : RequestHandlerBase, IRequestHandler
  {
    /// <summary>
    /// The authenticator
    /// </summary>
    private readonly IAuthenticator _authenticator;

    /// <summary>
    /// The client factory
    /// </summary>
    private readonly IFlurlClientFactory _clientFactory;

    public RequestHandler(IFlurlClientFactory clientFactory, ILogger logger, IAuthenticator authenticator, AsyncHelper asyncHelper, ISslCertificateErrorHandler sslCertificateErrorHandler, IAppAuthModel appAuthModel)
        : base(logger, appAuthModel, asyncHelper, sslCertificateErrorHandler)
    {
      this._clientFactory = clientFactory;
      this._authenticator = authenticator;
    }

    public async Task<ServiceResult<T>> GetAsync<T>(Url query, CancellationToken cancellationToken)
    {
      return await this.ExecuteRequestAsync<T>(HttpMethod.Get, query, cancellationToken, null);
    }

    public async Task<ServiceResult<T>> PostAsync<T>(Url query, object postData = null)
    {
      // Post, Put and Delete pass the default token, so callers cannot cancel these requests.
      return await this.ExecuteRequestAsync<T>(HttpMethod.Post, query, default, postData);
    }

    public async Task<ServiceResult<T>> PutAsync<T>(Url query, object postData = null)
    {
      return await this.ExecuteRequestAsync<T>(HttpMethod.Put, query, default, postData);
    }

    public async Task<ServiceResult<T>> DeleteAsync<T>(Url query, object postData = null)
    {
      return await this.ExecuteRequestAsync<T>(HttpMethod.Delete, query, default, postData);
    }

    public async Task<ServiceResult<TResult>> ExecuteAsync<TResult>(GetRequestInfo<TResult> requestInfo, CancellationToken cancellationToken)
    {
      return await this.ExecuteRequestAsync(requestInfo, cancellationToken);
    }

    public async Task<ServiceResult<TResult>> ExecuteAsync<TResult>(PostRequestInfo<TResult> requestInfo)
    {
      return await this.ExecuteRequestAsync(requestInfo, default);
    }

    public async Task<ServiceResult<TResult>> ExecuteAsync<TResult>(PutRequestInfo<TResult> requestInfo)
    {
      return await this.ExecuteRequestAsync(requestInfo, default);
    }

    public async Task<ServiceResult<TResult>> ExecuteAsync<TResult>(DeleteRequestInfo<TResult> requestInfo)
    {
      return await this.ExecuteRequestAsync(requestInfo, default);
    }

    private async Task<ServiceResult<TResult>> ExecuteRequestAsync<TResult>(RequestInfoBase<TResult> requestInfo, CancellationToken cancellationToken)
    {
      return await this.InternalExecuteRequestAsync<TResult>(requestInfo.Method, requestInfo.Url, cancellationToken, requestInfo.SerializedData);
    }

    private async Task<ServiceResult<T>> ExecuteRequestAsync<T>(HttpMethod method, Url query, CancellationToken cancellationToken, object data)
    {
      // Null data becomes an empty string, which later means no request content is created.
      var serializedData = data == null ? string.Empty : JsonConvert.SerializeObject(data);
      return await this.InternalExecuteRequestAsync<T>(method, query, cancellationToken, serializedData);
    }

    private async Task<ServiceResult<T>> InternalExecuteRequestAsync<T>(HttpMethod method, Url url, CancellationToken cancellationToken, string serializedData)
    {
      // Starts as UnknownError so that a failure before any response arrives reports that code.
      var statusCode = HttpResponseStatusCode.UnknownError;
      IFlurlResponse responseMessage = null;
      CapturedJsonContent content = null;
      try
      {
        // A relative URL such as "orders/5" is appended to the authenticator's ApiUrl; absolute
        // URLs are used as given.
        if (url.IsRelative)
        {
          url = this._authenticator.ApiUrl + url;
        }

        var domainClient = this._clientFactory.Get(url.Host);
        if (!string.IsNullOrEmpty(serializedData))
        {
          content = new CapturedJsonContent(serializedData);
        }

        // The token is awaited before the request is built from the authenticator.
        await this._authenticator.SetJwtTokenAsync();
        var request = domainClient.CreateRequest(url, serializedData, this._authenticator);
        responseMessage = await this._asyncHelper.ExecuteTaskOnThreadPoolAsync(() => request.SendAsync(method, content, cancellationToken));
        statusCode = (HttpResponseStatusCode)responseMessage.StatusCode;
        T currentResponse = default;
        // The body is deserialized only for valid codes; otherwise the result data stays
        // default(T), e.g. null for a reference type.
        if (statusCode.IsValidResponseCode())
        {
          currentResponse = await responseMessage.GetJsonAsync<T>();
        }

        // Without a debugger the raw body is neither read nor logged.
        if (!Debugger.IsAttached)
        {
          return new ServiceResult<T>(data: currentResponse, statusCode);
        }

        var rawContent = await responseMessage.GetRawContentAsync();
        this.LogRequest(method.Method, url, serializedData, statusCode, rawContent);
        return new ServiceResult<T>(data: currentResponse, statusCode, rawContent: rawContent);
      }
      catch (FlurlHttpTimeoutException)
      {
        // A timeout reports RequestTimeout, whatever status was captured.
        return new ServiceResult<T>(HttpResponseStatusCode.RequestTimeout);
      }
      catch (Exception ex) when (cancellationToken.IsCancellationRequested)
      {
        // When the caller's token is cancelled, any exception returns the last status and the
        // exception, without logging or the SSL check.
        return new ServiceResult<T>(statusCode, ex);
      }
      catch (Exception ex)
      {
        // Other failures log the raw body and pass the exception to HandlePotentialSslIssue before
        // returning it in the result.
        var rawContent = await responseMessage.GetRawContentAsync();
        this.LogRequest(method.Method, url, serializedData, statusCode, rawContent);
        this.HandlePotentialSslIssue(ex);
        return new ServiceResult<T>(statusCode, ex, rawContent);
      }
      finally
      {
        // Runs on every path, including the returns above, so all response data must be read
        // before returning.
        content?.Dispose();
        responseMessage?.Dispose();
      }
    }
  }
}
