/*
 * Result of a card removal request, reduced to one success flag.
 */
namespace ApiService.DTO.CreditCard
{
    public class CreditCardRemoveResponse
    {
        public bool IsSuccess { get; set; }
    }
}
