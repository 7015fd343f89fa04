namespace LocalStorageService.DTO.Tags
{
    /// <summary>
    /// The TagModel fields kept in the cache.
    /// </summary>
    public partial class CacheableLocalProductTagModel
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public long ProductId { get; set; }
    }
}
