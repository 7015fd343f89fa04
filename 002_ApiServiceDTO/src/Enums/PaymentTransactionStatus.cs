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

        Ambigious = 3,
        Completed = Success,
        /// <summary>
        /// Set by the app when it stops waiting for a pending transaction.
        /// </summary>
        TimedOut = 4
    }
}
