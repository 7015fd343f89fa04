namespace NORRATEC.Interfaces.Models.TaguchiModels
{
    public enum TaguchiCartItemType
    {
        /// <summary>
        /// MenuItem is 0, so it is what an unset value reads as.
        /// </summary>
        MenuItem,
        Combo
    }
}
