/*
 * User signed in by an Apple user id and email, with optional card details.
 */
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Authentication.Enums;
using ApiService.Core.Authentication;

namespace ApiService.Core.Authentication.Users
{
    public sealed class AppleUser : User
    {
        public string AppleUserId { get; }
        public string Email { get; }
        /// <summary>
        /// Null when no PaymentData was passed to the constructor.
        /// </summary>
        public PaymentData? PaymentData { get; }

        public AppleUser(
            string appleUserId, 
            string email,
            PaymentData? paymentData = null)
        {
            AppleUserId = appleUserId;
            Email = email;
            PaymentData = paymentData;
        }
    }
}
