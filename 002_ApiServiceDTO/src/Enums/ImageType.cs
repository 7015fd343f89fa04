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
        ForMobile
    }
}
