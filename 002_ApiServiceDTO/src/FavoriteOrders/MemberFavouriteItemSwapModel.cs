namespace ApiService.DTO.FavoriteOrders
{
    /// <summary>
    /// The ingredient OldPlu is replaced by NewPlu.
    /// </summary>
    public class MemberFavouriteItemSwapModel
    {
        public long NewPlu { get; set; }

        public long OldPlu { get; set; }
    }
}
