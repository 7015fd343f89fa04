/*
 * Whether online ordering is available or disabled; Open is an alias of Available, which is 0.
 */
namespace ApiService.DTO.Enums
{
    public enum OnlineOrderingStatus
    {
        Available = 0,
        Disabled = 1,
        TemporarilyDisabled = 2,
        Open = Available
    }
}
