/*
 * Immutable value holding the card number, expiry month, expiry year and CVC as strings, set once
 * in the constructor, with no format or range checks.
 */
namespace BusinessLogic.Shared.CreditCardBusinessLogic.Windcave
{
    public readonly struct WindcaveCreditCard
    {
        public string Number { get; }

        public string ExpiryMonth { get; }

        public string ExpiryYear { get; }

        public string Cvc { get; }

        public WindcaveCreditCard(string number, string expiryMonth, string expiryYear, string cvc)
        {
            Number = number;
            ExpiryMonth = expiryMonth;
            ExpiryYear = expiryYear;
            Cvc = cvc;
        }
    }
}
