/*
 * Polls the credit card service for a transaction's status until it leaves Pending or the token is
 * cancelled, then logs and throws unless the final status is Completed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.DTO.CreditCard;
using ApiService.DTO.Enums;
using ApiService.Interfaces;
using ApiService.Common.Extensions;
using NORRATEC.Logging.Abstractions;

namespace BusinessLogic.Services.Extensions
{
    public static class CreditCardServiceExtensions
    {
        public static async Task EnsureTransactionStatusIsSuccessAsync(this ICreditCardService creditCardService, Guid transactionId, ILogger logger, string failedStatusMessage = null, CancellationToken cancellationToken = default)
        {
            ServiceResult<TransactionStatusResponse> transactionResult;
            PaymentTransactionStatus? transactionStatus = null;

            do
            {
                transactionResult = await creditCardService.GetTransactionStatusAsync(transactionId, cancellationToken);
                // A failed status call throws here at once and ends polling.
                transactionResult.ThrowIfFailed(nameof(EnsureTransactionStatusIsSuccessAsync));

                transactionStatus = transactionResult.Response.Status;

                // Any non-pending status, success or failure, ends the loop; the Completed check
                // comes after it.
                if (transactionStatus is not PaymentTransactionStatus.Pending)
                {
                    break;
                }
            }
            while(!cancellationToken.IsCancellationRequested);

            // Once cancellation is seen, any status other than Completed becomes TimedOut,
            // including a failure status read on the last poll.
            if (cancellationToken.IsCancellationRequested && transactionStatus is not PaymentTransactionStatus.Completed)
                transactionStatus = PaymentTransactionStatus.TimedOut;

            if (transactionStatus is not PaymentTransactionStatus.Completed)
            {
                // The message shows the last status the service returned, not the TimedOut
                // substitute, so a cancelled poll reports Pending.
                var exception = new Exception($"{failedStatusMessage ?? $"Payment status for transaction {transactionId}:"} {transactionResult.Response.Status}");
                logger.Log(exception);

                throw exception;
            }
        }
    }
}
