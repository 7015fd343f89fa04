namespace ApiService.DTO.Enums
{
    /// <summary>
    /// Starts at one; byte-sized, so zero means no type.
    /// </summary>
    public enum ImageType : byte
    {
        Default = 1,
        ForList,
        ForDetails,
        ForWeb,
        ForMobile,
        /// <summary>
        /// Names the reward images use for the list and details kinds.
        /// </summary>
        DetailsScreen = ForDetails,
        ListScreen = ForList,
        /// <summary>
        /// Sizes and kinds the image API serves.
        /// </summary>
        TypeOriginal = 6,
        TypeD115X115,
        PromotionImageBig,
        Location,
        Menu
    }
}
