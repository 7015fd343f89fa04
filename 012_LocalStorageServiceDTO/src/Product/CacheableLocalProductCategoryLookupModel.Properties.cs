namespace LocalStorageService.DTO.Product
{
    /// <summary>
    /// The ProductCategoryLookupModel fields kept in the cache.
    /// </summary>
    public partial class CacheableLocalProductCategoryLookupModel
    {
        public int Id { get; set; }

        public string Description { get; set; }
    }
}
