namespace Cart.Interfaces
{
    /// <summary>
    /// An item of a cart, matched against the online menu by its menu item id (product or menu flow id).
    /// </summary>
    public interface ICartItem
    {
        long OnlineMenuItemId { get; }
    }
}
