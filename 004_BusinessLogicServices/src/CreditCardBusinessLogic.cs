/*
 * Manages a user's saved credit cards and card payments over two card gateways. Saved-card calls
 * go through the credit card service and turn thrown exceptions into ValidationError results. The
 * tokenization and validation methods call gateway HTTP endpoints directly and throw on failure.
 * Card Connect tokens come from a GET that returns XML, while Windcave calls post JSON built by
 * PrepareWindcaveRequest, handle an optional 3-D Secure step, then read the session outcome
 * through GetSessionStatusAsync. GetCreditCardType classifies a card number only by prefix and
 * length patterns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using ApiService.Common.DTO;
using ApiService.Common.Enums;
using ApiService.DTO.CreditCard;
using ApiService.DTO.CreditCard.Windcave;
using ApiService.DTO.Enums;
using ApiService.Interfaces;
using BusinessLogic.Shared.CreditCardBusinessLogic.Windcave;
using BusinessLogic.Interfaces;
using BusinessLogic.Services.Extensions;
using NORRATEC.Extensions;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models;
using NORRATEC.Logging.Abstractions;
using Newtonsoft.Json;

namespace BusinessLogic.Services
{
    public class CreditCardBusinessLogic : ICreditCardBusinessLogic
    {
        private readonly ICreditCardService _creditCardService;
        private readonly ICreditCardSecureHandler _secureHandler;
        private readonly ILogger _logger;
        /// <summary>
        /// Visa is a 4 followed by 12 or 15 digits, so 13 or 16 digits in all, e.g. 4111 1111 1111
        /// 1111 once spaces are removed.
        /// </summary>
        private readonly Regex _visaRegex = new Regex(@"^4[0-9]{12}(?:[0-9]{3})?$", RegexOptions.Compiled);
        /// <summary>
        /// MasterCard is a prefix from 51-55 or from the range 2221-2720, then 12 more digits;
        /// every prefix here is four characters, so every match is 16 digits long.
        /// </summary>
        private readonly Regex _masterCardRegex = new Regex(@"^(?:5[1-5][0-9]{2}|222[1-9]|22[3-9][0-9]|2[3-6][0-9]{2}|27[01][0-9]|2720)[0-9]{12}$", RegexOptions.Compiled);
        /// <summary>
        /// American Express is 15 digits starting 34 or 37. Diners Club is 14 digits starting
        /// 300-305, 36 or 38. Discover is 16 digits starting 6011 or 65. JCB is 15 digits starting
        /// 2131 or 1800, or 16 digits starting 35.
        /// </summary>
        private readonly Regex _americanExpressRegex = new Regex(@"^3[47][0-9]{13}$", RegexOptions.Compiled);
        private readonly Regex _dinersClubRegex = new Regex(@"^3(?:0[0-5]|[68][0-9])[0-9]{11}$", RegexOptions.Compiled);
        private readonly Regex _discoverRegex = new Regex(@"^6(?:011|5[0-9]{2})[0-9]{12}$", RegexOptions.Compiled);
        private readonly Regex _jcbRegex = new Regex(@"^(?:2131|1800|35\d{3})\d{11}$", RegexOptions.Compiled);
        /// <summary>
        /// One HttpClient shared by every instance sends the Windcave requests; each call builds a
        /// new HttpRequestMessage, since a request message can be sent only once.
        /// </summary>
        private static readonly HttpClient HttpClient = new HttpClient();
        public CreditCardBusinessLogic(ICreditCardService creditCardService, ICreditCardSecureHandler secureHandler, ILogger logger)
        {
            _creditCardService = creditCardService;
            _secureHandler = secureHandler;
            _logger = logger;
        }

        public async Task<ServiceResult<IEnumerable<CreditCardBusinessModel>>> GetCreditCardsAsync(CancellationToken cancellationToken)
        {
            try
            {
                var getCardsResponse = await _creditCardService.GetCreditCardsAsync(cancellationToken);
                // Any failure or non-Success code yields a result with no cards and the call's
                // exception, if any.
                if (getCardsResponse.Exception != null || getCardsResponse.ResponseCode != HttpResponseStatusCode.Success)
                {
                    return new ServiceResult<IEnumerable<CreditCardBusinessModel>>(getCardsResponse.ResponseCode, getCardsResponse.Exception);
                }
                // Select is deferred: the items are mapped when the caller enumerates the result,
                // outside this try block.
                var cards = getCardsResponse.Response.Items.Select(x =>
                {
                    return new CreditCardBusinessModel
                    {
                        Id = x.Id,
                        ExpirationDate = x.ExpirationDate,
                        DisplayName = x.DisplayName,
                        CardType = x.CardType,
                    };
                });

                return new ServiceResult<IEnumerable<CreditCardBusinessModel>>(cards, getCardsResponse.ResponseCode);
            }
            catch (Exception ex)
            {
                // Exceptions, such as one from a missing response body, are reported as
                // ValidationError with the exception attached.
                return new ServiceResult<IEnumerable<CreditCardBusinessModel>>(HttpResponseStatusCode.ValidationError, ex);
            }
        }

        public async Task<ServiceResult<CreditCardBusinessModel>> AddCreditCardAsync(CreditCardBusinessModel creditCard, int locationNo, CancellationToken cancellationToken)
        {
            try
            {
                // The card's DisplayName is what gets tokenized as the card number; the Card
                // Connect token, not the number, is then sent to the service.
                var token = await GetCardConnectTokenAsync(creditCard.DisplayName, locationNo, cancellationToken);

                // ExpirationDate.Value throws when no expiry is set, and that exception ends as a
                // ValidationError result like any other failure here.
                var createResultResponse = await _creditCardService.AddCreditCardAsync(new CreditCardRequest
                {
                    CardType = creditCard.CardType,
                    ExpirationDate = creditCard.ExpirationDate.Value,
                    Token = token,
                    PaymentProvider = creditCard.PaymentProvider
                });

                if (createResultResponse.Exception != null)
                {
                    return new ServiceResult<CreditCardBusinessModel>(createResultResponse.ResponseCode, createResultResponse.Exception);
                }

                return new ServiceResult<CreditCardBusinessModel>(createResultResponse.Response, createResultResponse.ResponseCode);
            }
            catch (Exception ex)
            {
                return new ServiceResult<CreditCardBusinessModel>(HttpResponseStatusCode.ValidationError, ex);
            }
        }

        public async Task<ServiceResult<bool>> RemoveCreditCardAsync(long creditCardId)
        {
            try
            {
                var response = await _creditCardService.RemoveCreditCardAsync(creditCardId);
                // A missing response body throws here and is turned into a ValidationError result.
                return new ServiceResult<bool>(response.Response.IsSuccess, response.ResponseCode);
            }
            catch (Exception ex)
            {
                return new ServiceResult<bool>(HttpResponseStatusCode.ValidationError, ex);
            }
        }

        public CreditCardType GetCreditCardType(string creditCardNumber)
        {
            // Only spaces are removed, so a number with dashes matches no pattern and falls to
            // Unidentificated; a null number throws.
            creditCardNumber = creditCardNumber.Replace(" ", string.Empty);
            return creditCardNumber
                .When(_masterCardRegex.IsMatch, CreditCardType.MasterCard)
                .When(_visaRegex.IsMatch, CreditCardType.Visa)
                .When(_americanExpressRegex.IsMatch, CreditCardType.AmericanExpress)
                .When(_dinersClubRegex.IsMatch, CreditCardType.DinersClub)
                .When(_discoverRegex.IsMatch, CreditCardType.Discover)
                .When(_jcbRegex.IsMatch, CreditCardType.JCB)
                .Else(CreditCardType.Unidentificated);
        }

        /// <summary>
        /// Tokenize card by numbers.
        /// </summary>
        /// <param name="creditCardNumber">Credit card number.</param>
        /// <returns>The result of tokenization.</returns>
        public async Task<string> GetCardConnectTokenAsync(string creditCardNumber, int locationNo, CancellationToken cancellationToken)
        {
            // The location's Card Connect settings supply the base API URL for the tokenization
            // endpoint.
            var tokenUrl = await _creditCardService.GetCardConnectSettingsAsync(locationNo, cancellationToken);
            using (var client = new HttpClient())
            {
                creditCardNumber = creditCardNumber.Replace(" ", string.Empty).Trim();
                // The number goes in the query string with action=CE and type=xml; the reply's
                // HTTP status is not read, and only its body is parsed.
                var result = await client.GetAsync($"{tokenUrl.Response.ApiUrl}/cardsecure/cs?action=CE&data={creditCardNumber}&type=xml", cancellationToken);
                var responseStr = await result.Content.ReadAsStringAsync();
                var responseXml = new XmlDocument();
                // With no resolver set, LoadXml does not fetch external references such as DTDs
                // named in the response.
                responseXml.XmlResolver = null;
                responseXml.LoadXml(responseStr);
                // The token is the text of the first data element anywhere in the reply; a body
                // that is not XML makes LoadXml throw instead.
                var tokenNode = responseXml.GetElementsByTagName("data");
                if (tokenNode.Count > 0)
                {
                    var token = tokenNode[0].InnerText;

                    return token;
                }
                else
                {
                    throw new Exception("Couldn't get Card Connect data");
                }
            }
        }

        /// <summary>
        /// Tokenize card by Num, ExpiryMonth, ExpiryYear and Cvv.
        /// </summary>
        /// <returns>The result of tokenization.</returns>
        public async Task<WindcaveSessionResponse> GetWindcaveTokenAsync(string url, WindcaveCreditCard creditCard, CancellationToken cancellationToken)
        {
            // Json.NET serializes this anonymous object by its property names, giving a body
            // shaped as card with number, expiryMonth, expiryYear and cvc2 inside it.
            var payload = new
            {
                card = new
                {
                    number = creditCard.Number,
                    expiryMonth = creditCard.ExpiryMonth,
                    expiryYear = creditCard.ExpiryYear,
                    cvc2 = creditCard.Cvc
                }
            };

            var request = PrepareWindcaveRequest(payload, url);
            var response = await HttpClient.SendAsync(request, cancellationToken);
            if (response.IsSuccessStatusCode)
            {
                var resultJson = await response.Content.ReadAsStringAsync();
                var tokenResult = JsonConvert.DeserializeObject<WindcaveTransactionResponse>(resultJson);
                if (tokenResult?.Links == null || !tokenResult.Links.Any())
                {
                    throw new Exception("Couldn't tokenize card.");
                }

                // When a 3DSecure link with a URL is present, the secure handler runs it before
                // the session status is read; without that link the status is read right away.
                var sessionLink = tokenResult.Links.FirstOrDefault(x => x.Rel == "3DSecure");

                if (!String.IsNullOrEmpty(sessionLink?.Url))
                {
                    await _secureHandler.HandleAsync(sessionLink.Url, cancellationToken);
                }

                // The final outcome comes from the credit card service by session id, not from the
                // gateway reply itself.
                var sessionResult = await GetSessionStatusAsync(tokenResult.Id, cancellationToken);
                return sessionResult;
            }

            throw new Exception($"{nameof(GetWindcaveTokenAsync)} Response code: {response.StatusCode}.");
        }

        public async Task<WindcaveCardValidationResult> ValidateWindcaveCardAsync(WindcaveCardValidationRequest request, CancellationToken cancellationToken)
        {
            var windcavePurchaseSessionRequest = new WindcavePurchaseSessionRequest(
                request.LocationNo,
                request.PaymentAccountId,
                request.Amount);

            // Settings for a purchase session built from the location, payment account and amount
            // supply the AjaxPostUrl the CVV is posted to.
            var sessionSettings = await _creditCardService.GetWindcaveSettingsAsync(windcavePurchaseSessionRequest);

            // Only the CVV is sent in this request.
            var payload = new
            {
                card = new
                {
                    cvc2 = request.Cvv
                }
            };

            var resultRequest = PrepareWindcaveRequest(payload, sessionSettings.Response.AjaxPostUrl);
            var resultResponse = await HttpClient.SendAsync(resultRequest, cancellationToken);

            if (!resultResponse.IsSuccessStatusCode)
            {
                throw new Exception($"{nameof(ValidateWindcaveCardAsync)} Response code: {resultResponse.StatusCode}.");
            }

            var resultJson = await resultResponse.Content.ReadAsStringAsync();
            var tokenResult = JsonConvert.DeserializeObject<WindcaveTransactionResponse>(resultJson);

            if (tokenResult?.Links == null || !tokenResult.Links.Any())
            {
                throw new Exception("Couldn't validate card.");
            }

            // A missing links list and a missing done link both end in the same Couldn't validate
            // card exception.
            var validationLink = tokenResult.Links.FirstOrDefault(x => x.Rel == "done") ?? throw new Exception("Couldn't validate card.");

            // A done link that starts with the request's error callback URL, compared without
            // regard to case, means the card is rejected.
            if (validationLink.Url.StartsWith(request.ErrorCallbackUrl, StringComparison.InvariantCultureIgnoreCase))
            {
                throw new ArgumentException("Card is not valid!");
            }

            var status = await GetSessionStatusAsync(tokenResult.Id, cancellationToken);
            // Reaching the done link is not enough: the session must also report an authorized
            // transaction, whose id is returned.
            if (!status.IsTransactionAuthorized)
            {
                throw new ArgumentException("Card is not valid!");
            }

            return new WindcaveCardValidationResult(status.TransactionId);
        }

        public async Task<PaymentResult> PayAsync(long onlineOrderId, PaymentRequest paymentRequest)
        {
            var result = await _creditCardService.PayAsync(
                    onlineOrderId,
                    paymentRequest);

            // A failed payment call returns false at once, without a status check.
            if (!result.IsSuccess)
            {
                return new PaymentResult(false);
            }

            var isSuccess = true;

            try
            {
                // Any exception from the status check turns into a false result rather than
                // reaching the caller; the message prefix names the online order in the log.
                await _creditCardService.EnsureTransactionStatusIsSuccessAsync(
                    result.Response.TransactionId,
                    _logger,
                    $"Payment status for Online Order {onlineOrderId}:");
            }
            catch
            {
                isSuccess = false;
            }

            return new PaymentResult(isSuccess);
        }

        private async Task<WindcaveSessionResponse> GetSessionStatusAsync(string sessionId, CancellationToken cancellationToken)
        {
            var responseServiceResult = await _creditCardService.GetWindcaveSessionStatusAsync(
                sessionId,
                cancellationToken);

            // A Success code wins over any exception in the result; otherwise the result's own
            // exception is rethrown, or a generic one when there is none.
            if (responseServiceResult.ResponseCode == HttpResponseStatusCode.Success)
            {
                return responseServiceResult.Response;
            }

            if (responseServiceResult.Exception != null)
            {
                throw responseServiceResult.Exception;
            }

            throw new Exception("Couldn't get tokenization result.");
        }

        private static HttpRequestMessage PrepareWindcaveRequest(object payload, string url)
        {
            var jsonData = JsonConvert.SerializeObject(payload);
            // Encoding.Default is the platform's default text encoding, and the payload goes as a
            // POST with an application/json content type; new Uri throws on a relative or
            // malformed URL.
            var request = new HttpRequestMessage
            {
                Content = new StringContent(jsonData, Encoding.Default, "application/json"),
                Method = HttpMethod.Post,
                RequestUri = new Uri(url)
            };
            return request;
        }
    }
}
