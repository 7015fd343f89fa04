/*
 * Immutable name and price for one line of a wallet purchase request.
 */
namespace NORRATEC.Core.Payments.Models
{
    public readonly struct PlatformPaymentItem
    {
        public string Name { get; }
        public decimal Price { get; }

        public PlatformPaymentItem(string name, decimal price)
        {
            Name = name;
            Price = price;
        }
    }
}
