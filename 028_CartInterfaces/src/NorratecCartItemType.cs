namespace Cart.Interfaces
{
    /// <summary>
    /// Kind of a cart line (Standard, MenuFlow, rewards) or of a menu tile (ProductItem, MenuFlowItem).
    /// </summary>
    public enum NorratecCartItemType
    {
        Standard,
        MenuFlow,
        RewardProduct,
        RewardMenuFlow,
        ProductItem,
        MenuFlowItem
    }
}
