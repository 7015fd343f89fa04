namespace ApiService.DTO.OnlineOrder
{
    /// <summary>
    /// The ingredient OldPlu is replaced by NewPlu.
    /// </summary>
    public class OnlineOrderItemIngredientSwap
    {
        public long OldPlu { get; set; }

        public long NewPlu { get; set; }

        public string IngredientName { get; set; }

        public decimal? ExtraPrice { get; set; }
    }
}
