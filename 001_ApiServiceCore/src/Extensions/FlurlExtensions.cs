/*
 * Extension methods that build Flurl requests and URLs for the API. CreateRequest makes requests
 * that do not throw on HTTP error codes and expect JSON, then passes them to Authenticate.
 * Authenticate strips every auth header it knows, then adds headers according to the
 * authenticator's schema. The V3 schema also adds an HMAC-SHA256 signature over the URL path and
 * the serialized body. The URL helpers add paging and tag filters, sorting id lists so that the
 * same filter always produces the same query string.
 */
using ApiService.Core.DTO;
using ApiService.Core.Enums;
using ApiService.Core.Interfaces;
using ApiService.DTO.Args;
using Flurl;
using Flurl.Http;
using NORRATEC.Extensions;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace ApiService.Core.Extensions
{
    public static class FlurlExtensions
    {
        private const string KeyHeaderName = "Key";
        private const string SessionHeaderName = "Session";
        private const string ClientAppKeyHeaderName = "ClientAppKey";
        private const string ClientAppSignatureHeaderName = "ClientAppSignature";
        private const string BearerTokenHeaderName = "Authorization";

        /// <summary>
        /// serializedData must be the exact body that will be sent, because the V3 signature is
        /// computed over it.
        /// </summary>
        public static IFlurlRequest CreateRequest(this IFlurlClient client, Url query, string serializedData, IAuthenticator authenticator)
        {
            return client
                .Request(query)
                .AllowAnyHttpStatus()
                .AcceptJson()
                .Authenticate(authenticator, query, serializedData);
        }

        /// <summary>
        /// Builds a request without authentication that never throws on HTTP error codes.
        /// </summary>
        public static IFlurlRequest CreateRequest(this IFlurlClient client, Url query) =>
            client.Request(query).AllowAnyHttpStatus();

        public static IFlurlRequest AcceptJson(this IFlurlRequest request) =>
            request.WithHeader("Accept", "application/json");

        public static IFlurlRequest AcceptImages(this IFlurlRequest request) =>
            request.WithHeader("Accept", "image/*");

        /// <summary>
        /// This is a convenient method to solve a problem that exists with ease classes like
        /// <see cref="IFlurlResponse.GetStringAsync"/> that can't be awaited if the response content is null.
        /// </summary>
        /// <param name="responseMessage">An instance of <see cref="IFlurlResponse"/></param>
        /// <returns>An empty string if the responseMessage is null otherwise the string representation
        /// of content of the responseMessage.</returns>
        public static async Task<string> GetRawContentAsync(this IFlurlResponse responseMessage)
        {
            // A null response yields an empty string instead of a null dereference.
            return responseMessage != null
                ? await responseMessage.GetStringAsync()
                : string.Empty;
        }

        public static Url SetCollectionQueryParam(this Url url, string paramName, IEnumerable collection)
        {
            // Flurl expands an enumerable into repeated parameters. Sorting makes {3,1,2} always
            // give ids=1&ids=2&ids=3, which keeps the signed URL the same. Collections of other
            // element types are passed on unchanged.
            return url.SetQueryParam(
                paramName,
                collection switch
                {
                    IEnumerable<int> x => x.OrderBy(x => x),
                    IEnumerable<long> x => x.OrderBy(x => x),
                    IEnumerable<string> x => x.OrderBy(x => x),
                    _ => collection,
                });
        }

        public static Url SetPagingArgsQueryParam(
            this Url url,
            int? pageNo = null,
            int? pageSize = null)
        {
            // Only the values supplied are added, and the same Url instance is changed in place
            // and returned.
            if (pageNo != null)
                url.SetQueryParam("pagingArgs.pageNo", pageNo);
            if (pageSize != null)
                url.SetQueryParam("pagingArgs.pageSize", pageSize);
            return url;
        }

        public static Url SetTagFilterArgsQueryParam(
            this Url url,
            TagFilterArgs tagFilterArgs)
        {
            // A null filter leaves the URL unchanged.
            if (tagFilterArgs == null)
                return url;

            // Each tag list is added only when IsNullOrEmpty is false for it, and it is then
            // sorted by SetCollectionQueryParam.
            if (!tagFilterArgs.IncludeTagIds.IsNullOrEmpty())
                url.SetCollectionQueryParam("tagFilterArgs.includeTagIds", tagFilterArgs.IncludeTagIds);

            if (!tagFilterArgs.ExcludeTagIds.IsNullOrEmpty())
                url.SetCollectionQueryParam("tagFilterArgs.excludeTagIds", tagFilterArgs.ExcludeTagIds);

            return url;
        }

        public static IFlurlRequest Authenticate(
            this IFlurlRequest request,
            IAuthenticator authenticator,
            Url query = null,
            string serializedData = null)
        {
            // Clearing first means a request that is authenticated again does not carry headers
            // from an earlier schema.
            ClearAuthenticationHeaders(request);

            // The ApiKey and SessionId schemas both send the API key as a Basic auth password,
            // with "Key" or "Session" as the user name. Any other schema value returns the request
            // without auth headers.
            return authenticator.SchemaType switch
            {
                AuthSchemaType.ApiKeyAuthSchema =>
                    request.WithBasicAuth(KeyHeaderName, authenticator.ApiKey),
                AuthSchemaType.SessionIdAuthSchema =>
                    request.WithBasicAuth(SessionHeaderName, authenticator.ApiKey),
                AuthSchemaType.JWT =>
                    LetJwtTokenOverride_()
                    .WithHeader(ClientAppKeyHeaderName, authenticator.ApiKey),
                AuthSchemaType.V3Schema =>
                    LetJwtTokenOverride_()
                    .WithHeader(ClientAppKeyHeaderName, authenticator.ApiKey)
                    .WithHeader(ClientAppSignatureHeaderName, ComputeSignature(authenticator.ApiKey, query, serializedData)),
                _ =>
                    request,
            };

            // Adds an Authorization Bearer header only when the authenticator has a non-blank
            // JwtToken.
            IFlurlRequest LetJwtTokenOverride_()
            {
                if (!string.IsNullOrWhiteSpace(authenticator.JwtToken))
                    request.WithOAuthBearerToken(authenticator.JwtToken);
                return request;
            }
        }

        private static string ComputeSignature(
            string clientAppKey,
            Url url,
            string requestContent)
        {
            // A URL without "/api/" throws ArgumentException before any hashing.
            if (!url.ToString().Contains("/api/"))
            {
                throw new ArgumentException("Unexpected URL format", nameof(url));
            }

            // we need to use only the part of the URL starting with "/api/"
            var path = url.ToString();
            path = path.Substring(path.IndexOf("/api/", StringComparison.InvariantCulture));

            var stringToSign = string.Join("\n", path, requestContent);
            var stringToSignBytes = Encoding.UTF8.GetBytes(stringToSign);

            // The key is the UTF-8 bytes of the client app key. The 32-byte HMAC-SHA256 result
            // becomes a 44-character Base64 string.
            using (var hashFunction = new HMACSHA256(Encoding.UTF8.GetBytes(clientAppKey)))
            {
                return Convert.ToBase64String(hashFunction.ComputeHash(stringToSignBytes));
            }
        }

        /// <summary>
        /// Removes each header by name; a header that is absent is simply skipped.
        /// </summary>
        private static void ClearAuthenticationHeaders(this Flurl.Http.IHttpSettingsContainer client)
        {
            client.Headers.Remove(BearerTokenHeaderName);
            client.Headers.Remove(KeyHeaderName);
            client.Headers.Remove(SessionHeaderName);
            client.Headers.Remove(ClientAppKeyHeaderName);
            client.Headers.Remove(ClientAppSignatureHeaderName);
        }
    }
}
