namespace Cart.Interfaces
{
    /// <summary>
    /// A product in the cart; FreeProductId is set when it is a member's free product.
    /// </summary>
    public interface ICartProduct : ICartItem
    {
        long? FreeProductId { get; }
    }
}
