namespace LocalStorageService.DTO.OnlineMenu
{
    /// <summary>
    /// The OnlineMenuPageResponseModel fields kept in the cache.
    /// </summary>
    public partial class CacheableLocalOnlineMenuPageResponseModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int DisplayIndex { get; set; }

        public int MenuId { get; set; }
    }

    /// <summary>
    /// The OnlineMenuProductResponseModel fields kept in the cache.
    /// </summary>
    public partial class CacheableLocalOnlineMenuProductResponseModel
    {
        public int DisplayIndex { get; set; }

        public string DisplayName { get; set; }

        public int Id { get; set; }

        public int? MenuFlowId { get; set; }

        public int? MinQty { get; set; }

        public int? MaxQty { get; set; }

        public long? Plu { get; set; }

        public decimal? Price { get; set; }

        public long? ProductId { get; set; }

        public int MenuPageId { get; set; }
    }

    /// <summary>
    /// The OnlineMenuResponseModel fields kept in the cache.
    /// </summary>
    public partial class CacheableLocalOnlineMenuResponseModel
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
