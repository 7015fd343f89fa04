namespace Cart.Interfaces
{
    /// <summary>
    /// A menu flow in the cart; UpsellMenuFlowId is set when it was ordered as the upsell of another menu flow.
    /// </summary>
    public interface ICartMenuFlow : ICartItem
    {
        long? UpsellMenuFlowId { get; }
    }
}
