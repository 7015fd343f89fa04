/*
 * Charges an order or tops up an account through the device wallet. Each call checks the amount
 * and the connection, then builds a PaymentRequest. It gets a token from Apple Pay on iOS or
 * Google Pay on Android and passes the request to the business-logic service. Every exception,
 * including an unsupported platform or a failed wallet call, is logged and turned into an
 * unsuccessful PaymentResult or false, so callers never receive an exception from these methods.
 */
using ApiService.DTO.AccountProvider;
using ApiService.DTO.CreditCard;
using ApiService.DTO.Enums;
using BusinessLogic.Interfaces;
using NORRATEC.Core.Payments.Abstraction;
using NORRATEC.Core.Payments.Models;
using NORRATEC.Extensions.Interfaces;
using NORRATEC.Interfaces.Models;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Mvvm.Interfaces;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace NORRATEC.Core.Payments
{
    public sealed class PlatformPaymentService : IPlatformPaymentService
    {
        private readonly IApplePayService _applePayService;
        private readonly IGooglePayService _googlePayService;
        private readonly IAccountProviderBusinessLogic _accountProviderBusinessLogic;
        private readonly ICreditCardBusinessLogic _creditCardBusinessLogic;
        private readonly IDeviceHelper _deviceHelper;
        private readonly IPlatformInfoService _platformInfoService;
        private readonly ILogger _logger;

        public PlatformPaymentService(IApplePayService applePayService,
                                      IGooglePayService googlePayService,
                                      IAccountProviderBusinessLogic accountProviderBusinessLogic,
                                      ICreditCardBusinessLogic creditCardBusinessLogic,
                                      IDeviceHelper deviceHelper,
                                      IPlatformInfoService platformInfoService,
                                      ILogger logger)
        {
            _applePayService = applePayService;
            _googlePayService = googlePayService;
            _accountProviderBusinessLogic = accountProviderBusinessLogic;
            _creditCardBusinessLogic = creditCardBusinessLogic;
            _logger = logger;
            _deviceHelper = deviceHelper;
            _platformInfoService = platformInfoService;
        }

        public async Task<PaymentResult> PayAsync(PlatformPaymentPurchaseRequest paymentPurchaseRequest)
        {
            try
            {
                // A Total of 0 or less is rejected before any wallet call. For example, Total 0
                // throws, the catch logs it, and the caller gets PaymentResult(false).
                if (paymentPurchaseRequest.Total <= 0) throw new ArgumentOutOfRangeException(nameof(paymentPurchaseRequest), "The Total value must be greater than 0");
                // The connection is checked before the wallet is asked for a token, so no token is
                // requested while offline.
                if (!_deviceHelper.HasInternet) throw new Exception("No internet access");

                // Both pay paths send the same provider and flags; only Amount varies, taken from
                // Total.
                var paymentRequest = new PaymentRequest
                {
                    PaymentProvider = PaymentProvider.TrsCheckoutV2,
                    SetOrderAsValidatedOnSuccess = true,
                    Amount = paymentPurchaseRequest.Total
                };

                // The branch uses the injected platform service, while the exception message below
                // reads DeviceInfo.Platform directly.
                var platform = _platformInfoService.GetPlatformInfo();

                if (platform == DevicePlatform.iOS)
                {
                    // iOS receives the whole request (items, discount, tip), while Android below
                    // receives only the total.
                    var applePayToken = await _applePayService.PayAsync(paymentPurchaseRequest);
                    paymentRequest.ApplePayToken = applePayToken;
                }
                else if (platform == DevicePlatform.Android)
                {
                    var googlePayToken = await _googlePayService.PayAsync(paymentPurchaseRequest.Total);
                    paymentRequest.GooglePayToken = googlePayToken;
                }
                else
                {
                    throw new PlatformNotSupportedException(DeviceInfo.Platform.ToString());
                }

                // The business-logic result is returned unchanged, so success here depends on that
                // call, not on getting a token.
                return await _creditCardBusinessLogic.PayAsync(paymentPurchaseRequest.OnlineOrderId, paymentRequest);
            }
            catch (Exception exception)
            {
                _logger.Log(exception);
                return new PaymentResult(false);
            }
        }

        public async Task<PaymentResult> TopUpAsync(PlatformPaymentChargeTopUpRequest chargeTopUpRequest)
        {
            try
            {
                if (chargeTopUpRequest.Total <= 0) throw new ArgumentOutOfRangeException(nameof(chargeTopUpRequest), "The Total value must be greater than 0");
                if (!_deviceHelper.HasInternet) throw new Exception("No internet access");

                var paymentRequest = new PaymentRequest
                {
                    PaymentProvider = PaymentProvider.TrsCheckoutV2,
                    SetOrderAsValidatedOnSuccess = true,
                    Amount = chargeTopUpRequest.Total
                };

                var platform = _platformInfoService.GetPlatformInfo();

                if (platform == DevicePlatform.iOS)
                {
                    // On iOS a top-up uses the amount-only TopUpAsync; Android reuses the same
                    // PayAsync as purchases.
                    var applePayToken = await _applePayService.TopUpAsync(chargeTopUpRequest.Total);
                    paymentRequest.ApplePayToken = applePayToken;
                }
                else if (platform == DevicePlatform.Android)
                {
                    var googlePayToken = await _googlePayService.PayAsync(chargeTopUpRequest.Total);
                    paymentRequest.GooglePayToken = googlePayToken;
                }
                else
                {
                    throw new PlatformNotSupportedException(DeviceInfo.Platform.ToString());
                }

                // No result is read from this call: if it returns without throwing, the top-up is
                // reported as a success.
                await _accountProviderBusinessLogic.TopUpWithCreditCardAsync(new CreditCardAccountTopUpBusinessModel(chargeTopUpRequest.ProviderType, chargeTopUpRequest.Total, paymentRequest));

                return new PaymentResult(true);
            }
            catch (Exception exception)
            {
                _logger.Log(exception);
                return new PaymentResult(false);
            }
        }

        public async Task<bool> CanMakePaymentsAsync()
        {
            try
            {
                var platform = _platformInfoService.GetPlatformInfo();
                if (platform == DevicePlatform.iOS)
                {
                    // Apple Pay exposes availability as a synchronous property; Google Pay needs
                    // an awaited call.
                    return _applePayService.CanMakePayments;
                }
                if (platform == DevicePlatform.Android)
                {
                    return await _googlePayService.CanMakePaymentsAsync();
                }
                // Any other platform ends up in the catch below and returns false.
                throw new PlatformNotSupportedException(DeviceInfo.Platform.ToString());
            }
            catch (Exception exception)
            {
                _logger.Log(exception);
                return false;
            }
        }
    }
}
