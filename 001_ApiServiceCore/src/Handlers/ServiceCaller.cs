namespace ApiService.Core.Handlers
{
  using System;
  using System.Net.Http;
  using System.Net.Http.Headers;
  using System.Text;
  using System.Threading.Tasks;

  using ApiService.Common.DTO;
  using ApiService.Common.Enums;
  using ApiService.Core.Enums;
  using ApiService.Core.Interfaces;

  using NORRATEC.Logging.Abstractions;

  using Newtonsoft.Json;

  /// <summary>
  /// Class providing methods to make authorized requests from one instance to another,
  /// based on the provided details (URL, authentication header)
  /// </summary>
  public class ServiceCaller : IServiceCaller
  {
    /// <summary>
    /// Logger used for logging.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="ServiceCaller"/> class.
    /// </summary>
    /// <param name="logger">Logger instance.</param>
    public ServiceCaller(ILogger logger)
    {
      _logger = logger;
    }

    /// <summary>
    /// Unauthorized or error responses are still returned with their status code; only thrown
    /// exceptions become UnknownError.
    /// </summary>
    public async Task<ServiceResult<T>> GetAsync<T>(string url, IServiceAuthentication serviceAuthentication) where T : class
    {
      try
      {
        return await ResolveRequestAsync<T>(
            async () =>
            {
              var serviceUri = new Uri(url);
              // Only the path and query are sent, since the client's BaseAddress holds the scheme
              // and host.
              using var requestMessage = new HttpRequestMessage(HttpMethod.Get, serviceUri.PathAndQuery);
              using (var httpClient = InitializeHttpClient(serviceUri, serviceAuthentication))
              {
                return await httpClient.SendAsync(requestMessage);
              }
            });
      }
      catch (Exception ex)
      {
        _logger.Log(ex);
        return new ServiceResult<T>(default, HttpResponseStatusCode.UnknownError);
      }
    }

    /// <summary>
    /// Authorized call to given URL. Used when outbound call authorized with Bearer Token.
    /// </summary>
    /// <param name="url">URL to call</param>
    /// <param name="serviceAuthentication">Service Authentication details</param>
    /// <param name="actionType">Indicates the HTTP method to use</param>
    /// <param name="data">Any data to post</param>
    public async Task<ServiceResult<T>> SendAsync<T>(string url, IServiceAuthentication serviceAuthentication, SendActionType actionType, object data) where T : class
    {
      try
      {
        return await ResolveRequestAsync<T>(
        async () =>
        {
          var serviceUri = new Uri(url);
          using var requestMessage = CreateRequest(actionType, serviceUri.PathAndQuery, data);
          // The client is disposed after each call, so a new HttpClient and connection is made per
          // request.
          using var httpClient = InitializeHttpClient(serviceUri, serviceAuthentication);
          return await httpClient.SendAsync(requestMessage);
        });
      }
      catch (Exception ex)
      {
        _logger.Log(ex);
        return new ServiceResult<T>(default, HttpResponseStatusCode.UnknownError);
      }
    }

    /// <summary>
    /// Initializes a HTTP client with specified address.
    /// </summary>
    /// <param name="serviceUri">Address of the URI.</param>
    /// <param name="serviceAuthentication">An authentication model.</param>
    /// <returns>The initialized HTTP client.</returns>
    private HttpClient InitializeHttpClient(
        Uri serviceUri,
        IServiceAuthentication serviceAuthentication)
    {
      // The base address keeps the scheme, host and port; the path is sent with the request.
      var httpClient = new HttpClient { BaseAddress = new Uri(serviceUri.GetLeftPart(UriPartial.Authority)) };
      // With no authentication model the request goes out with no Authorization header.
      if (serviceAuthentication != null)
      {
        httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(
            serviceAuthentication.Scheme,
            serviceAuthentication.Parameter);
      }

      httpClient.DefaultRequestHeaders.Accept.Add(
          new MediaTypeWithQualityHeaderValue("application/json"));

      return httpClient;
    }

    /// <summary>
    /// The body is deserialized whatever the status code, so an error payload is parsed into T when
    /// its shape allows.
    /// </summary>
    private async Task<ServiceResult<T>> ResolveRequestAsync<T>(Func<Task<HttpResponseMessage>> handler) where T : class
    {
      var result = default(T);
      var jsonSettings = new JsonSerializerSettings
      {
        NullValueHandling = NullValueHandling.Ignore,
        MissingMemberHandling = MissingMemberHandling.Ignore
      };

      using var response = await handler();
      var resultContent = await response.Content.ReadAsStringAsync();
      // An empty or whitespace body gives a null result instead of a deserialization error.
      if (!string.IsNullOrWhiteSpace(resultContent))
      {
        // Null and unknown members are ignored, so fields the server adds later do not break
        // parsing.
        try
        {
          result = JsonConvert.DeserializeObject<T>(resultContent, jsonSettings);
        }
        catch (JsonException) when (!response.IsSuccessStatusCode)
        {
          // An error body that is not JSON, such as an HTML error page, leaves the result null and
          // keeps the status.
        }
      }

      return new ServiceResult<T>(result, (HttpResponseStatusCode)response.StatusCode);
    }

    /// <summary>
    /// Only Post, Put and Delete are supported here; GET goes through GetAsync and any other value
    /// throws ArgumentException.
    /// </summary>
    private HttpRequestMessage CreateRequest(SendActionType actionType, string path, object data)
    {
      HttpRequestMessage requestMessage = new HttpRequestMessage(GetHttpMethod(), path);
      // A null payload gives a request with no content at all.
      if (data != null)
      {
        var dataAsJson = JsonConvert.SerializeObject(data);
        requestMessage.Content = new StringContent(dataAsJson, Encoding.UTF8, "application/json");
      }

      return requestMessage;

      HttpMethod GetHttpMethod()
      {
        switch (actionType)
        {
          case SendActionType.Post:
            return HttpMethod.Post;
          case SendActionType.Put:
            return HttpMethod.Put;
          case SendActionType.Delete:
            return HttpMethod.Delete;
          default:
            throw new ArgumentException("Unsupported ActionType", nameof(actionType));
        }
      }
    }
  }
}
