/*
 * Account kinds, with Unknown at zero as the value that unset fields hold.
 */
namespace ApiService.DTO.Enums
{
    public enum AccountTypeEnum
    {
        Unknown,
        Credit,
        Savings,
        Cheque,
        Gift,
        PrivateLabel
    }
}
