namespace ApiService.DTO.OnlineOrder
{
    /// <summary>
    /// An order type of a location with its future-ordering window in days.
    /// </summary>
    public class TerminalLocationOrderTypeModel
    {
        public int Id { get; set; }

        public string TypeDescription { get; set; }

        public bool IsEnabledForFutureOrdering { get; set; }

        public int? FutureOrderingMinDaysAhead { get; set; }

        public int? FutureOrderingMaxDaysAhead { get; set; }
    }
}
