namespace ApiService.DTO.Enums
{
    public enum PaymentTransactionStatus
    {
        /// <summary>
        /// Ambigious differs from Failed: the outcome is unknown.
        /// </summary>
        Pending = 0,

        Success = 1,

        Failed = 2,

        Ambigious = 3
    }
}
