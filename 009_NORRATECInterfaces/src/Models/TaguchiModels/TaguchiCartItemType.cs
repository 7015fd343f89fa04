namespace NORRATEC.Interfaces.Models.TaguchiModels
{
    public enum TaguchiCartItemType
    {
        /// <summary>
        /// Product is 0, so it is what an unset value reads as.
        /// </summary>
        Product,
        MenuFlow
    }
}
