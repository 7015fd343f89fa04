/*
 * Immutable receipt-email request; the order id can be set only through the constructor.
 */
namespace ApiService.DTO.OnlineOrder
{
    public readonly struct OnlineOrderEmailReceiptRequestModel
    {
        public long OnlineOrderId { get; }
        
        public OnlineOrderEmailReceiptRequestModel(long onlineOrderId)
        {
            OnlineOrderId = onlineOrderId;
        }
    }
}
