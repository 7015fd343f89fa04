/*
 * Sends tracking events for one subscriber to an organization's tracker. InitAsync must succeed
 * first: it stores the organization, domain and a SHA-256 hash of the lower-cased email, then asks
 * the backend to sync and enables logging only on a 201 Created whose body is true. Each log
 * method then serializes its event data to JSON, escapes it and appends it with an event code to a
 * GET request built by SendEventAsync; before a successful InitAsync, they return without sending.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using NORRATEC.Interfaces;
using NORRATEC.Logging.Abstractions;
using ApiService.Core.Interfaces;
using System.Threading.Tasks;
using Flurl;
using ApiService.Common.Enums;
using NORRATEC.Interfaces.Models.TaguchiModels;
using Newtonsoft.Json;

namespace NORRATEC.Services
{
    public class TaguchiService : ITaguchiService
    {
        protected const string ConversionEvent = "p";
        protected const string UsageEvent = "wa";

        private const string CartAbandonmentEvent = "ab";
        private const string ViewEvent = "v";
        private const string OpenEvent = "o";

        private readonly IServiceCaller _serviceCaller;
        private readonly ILogger _logger;
        private readonly IRequestHandler _requestHandler;
        private bool _isInitialized;
        private int _organizationId;
        private string _domain;
        private string _subscribedEmailHash;

        public TaguchiService(
            IServiceCaller serviceCaller,
            ILogger logger,
            IRequestHandler requestHandler)
        {
            _serviceCaller = serviceCaller;
            _logger = logger;
            _requestHandler = requestHandler;
        }

        public async Task<bool> InitAsync(int organizationId, string domain, string subscribedEmail)
        {
            // These values are stored even when the sync below fails, though events stay disabled.
            _organizationId = organizationId;
            _domain = domain;
            // subscribedEmail must not be null. Lower-casing first makes addresses differing only
            // in case hash alike.
            _subscribedEmailHash = ComputeSha256Hash(subscribedEmail.ToLower());

            var serviceResult = await _requestHandler.PostAsync<bool>("v3".AppendPathSegments("integrations", "taguchi", "sync"));

            // Any other status, or a transport exception, leaves _isInitialized as it was and
            // returns false.
            if (serviceResult.Exception == null && serviceResult.ResponseCode == HttpResponseStatusCode.Created)
            {
                _isInitialized = serviceResult.Response;
                return _isInitialized;
            }
            
            return false;
        }

        public async Task LogAppOpenedEventAsync()
        {
            // Events sent before a successful InitAsync are dropped silently, not queued.
            if (!_isInitialized)
            {
                return;
            }

            await LogOpenEventAsync("Application");
        }

        public async Task LogPushNotificationOpenedEventAsync()
        {
            if (!_isInitialized)
            {
                return;
            }

            await LogOpenEventAsync("Push Notification");
        }

        public async Task LogEventAsync(TaguchiOpenedViewEventModel eventModel)
        {
            if (!_isInitialized)
            {
                return;
            }

            // Serialized JSON is URL encoded, so an ampersand or hash in a field stays in the data.
            await SendEventAsync($"&event={ViewEvent}&data={Uri.EscapeDataString(JsonConvert.SerializeObject(eventModel))}");
        }

        public async Task LogEventAsync(TaguchiAbandonmentCartEventModel eventModel)
        {
            if (!_isInitialized)
            {
                return;
            }

            await SendEventAsync($"&event={CartAbandonmentEvent}&data={Uri.EscapeDataString(JsonConvert.SerializeObject(eventModel))}");
        }

        public async Task LogEventAsync(TaguchiLocationViewOpenedEventModel eventModel)
        {
            if (!_isInitialized)
            {
                return;
            }

            await SendEventAsync($"&event={ViewEvent}&data={Uri.EscapeDataString(JsonConvert.SerializeObject(eventModel))}");
        }

        private async Task LogOpenEventAsync(string openedElement)
        {
            // Example: Application becomes the JSON {"element_tag":"Application"}, escaped before
            // it goes into the data parameter.
            var dataEvent = new
            {
                element_tag = openedElement
            };

            var query = $"&event={OpenEvent}&data={Uri.EscapeDataString(JsonConvert.SerializeObject(dataEvent))}";
            await SendEventAsync(query);
        }

        private async Task SendEventAsync(string querySuffix)
        {
            // A domain given as an absolute address names the tracker host itself; a plain name is
            // the organization's taguchimail.com subdomain.
            var trackerUrl = Uri.IsWellFormedUriString(_domain, UriKind.Absolute) ? _domain.TrimEnd('/') : $"https://{_domain}.taguchimail.com";
            // Example: organization 12 gives the path /t/ with organization_id=12 and email_hash
            // set to 64 hex characters, followed by the event suffix, which starts with & to join
            // this query.
            var url = $"{trackerUrl}/t/?organization_id={_organizationId}&email_hash={_subscribedEmailHash}{querySuffix}";
            var serviceResult = await _serviceCaller.GetAsync<object>(url, null);

            // An error carried in the result is logged, not rethrown, so callers cannot tell a
            // sent event from a failed one.
            if (serviceResult.Exception != null)
            {
                _logger.Log(serviceResult.Exception);
            }
        }

        private static string ComputeSha256Hash(string input)
        {
            using (var sha256Hash = SHA256.Create())
            {
                var hashBytes = sha256Hash.ComputeHash(Encoding.UTF8.GetBytes(input));
                var builder = new StringBuilder();

                // Each byte becomes two lower-case hex digits, so the 32-byte hash gives a
                // 64-character string.
                for (var i = 0; i < hashBytes.Length; i++)
                {
                    builder.Append(hashBytes[i].ToString("x2"));
                }

                return builder.ToString();
            }
        }
    }
}
