/*
 * Credit-card operations: listing, adding for a location, removing, detecting the card type,
 * fetching CardConnect or Windcave tokens, validating Windcave cards and paying an online order.
 * Only listing, adding and removing return ServiceResult; the rest return their payload directly.
 * GetCreditCardType is the only synchronous member.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.DTO.CreditCard;
using ApiService.DTO.CreditCard.Windcave;
using ApiService.DTO.Enums;
using BusinessLogic.Shared.CreditCardBusinessLogic.Windcave;
using NORRATEC.Interfaces.Models;

namespace BusinessLogic.Interfaces
{
    public interface ICreditCardBusinessLogic
    {
        Task<ServiceResult<IEnumerable<CreditCardBusinessModel>>> GetCreditCardsAsync(CancellationToken cancellationToken);

        Task<ServiceResult<CreditCardBusinessModel>> AddCreditCardAsync(CreditCardBusinessModel creditCard, int locationNo, CancellationToken cancellationToken);

        Task<ServiceResult<bool>> RemoveCreditCardAsync(long creditCardId);

        CreditCardType GetCreditCardType(string creditCardNumber);

        Task<string> GetCardConnectTokenAsync(string creditCardNumber, int locationNo, CancellationToken cancellationToken);

        Task<WindcaveSessionResponse> GetWindcaveTokenAsync(string url, WindcaveCreditCard creditCard, CancellationToken cancellationToken);

        Task<WindcaveCardValidationResult> ValidateWindcaveCardAsync(WindcaveCardValidationRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// Payment is keyed by the online order id and, like removal, takes no CancellationToken.
        /// </summary>
        Task<PaymentResult> PayAsync(long onlineOrderId, PaymentRequest paymentRequest);
    }
}
