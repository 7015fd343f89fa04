/*
 * Read-only view of a cart entry for display and pricing; Quantity is its only settable member.
 */
using Cart.Interfaces;

namespace BusinessLogic.Core.Interfaces
{
    public interface INorratecCartItem
    {
        NorratecCartItemType Type { get; }

        string Name { get; }

        string Description { get; }

        decimal TotalPrice { get; }
        bool IsFavorite { get; }

        int Quantity { get; set; }
    }
}
