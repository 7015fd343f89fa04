namespace ApiService.DTO.OnlineOrder
{
    /// <summary>
    /// Points price of an item, for orders paid partly or fully with points.
    /// </summary>
    public class PointsCost
    {
        public decimal Points { get; set; }

        public decimal Value { get; set; }
    }
}
