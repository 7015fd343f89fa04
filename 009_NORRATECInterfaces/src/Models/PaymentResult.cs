/*
 * Immutable payment outcome, reduced to a single success flag.
 */
namespace NORRATEC.Interfaces.Models
{
    public readonly struct PaymentResult
    {
        public bool IsSuccess { get; }
        
        public PaymentResult(bool isSuccess) => IsSuccess = isSuccess;
    }
}
