/*
 * A user signed in through Apple, holding the Apple user id and email plus optional card data. The
 * class is sealed and maps to UserType.AppleUser.
 */
using NORRATEC.Core.Auth.Abstraction;

namespace NORRATEC.Core.Auth.Users
{
    public sealed class AppleUser : User
    {
        public string AppleUserId { get; }

        public string Email { get; }

        /// <summary>
        /// Null unless card data is passed to the constructor.
        /// </summary>
        public PaymentData? PaymentData { get; }

        public AppleUser(AuthData authData, string appleUserId, string email, PaymentData? paymentData = null) : base(
            authData)
        {
            AppleUserId = appleUserId;
            Email = email;
            PaymentData = paymentData;
        }
    }
}
