/*
 * States of an account charge; Successful is zero, so an unset value reads Successful.
 */
namespace ApiService.DTO.Enums
{
    public enum AccountChargeStatus
    {
        Successful,
        Pending,
        Cancelled
    }
}
