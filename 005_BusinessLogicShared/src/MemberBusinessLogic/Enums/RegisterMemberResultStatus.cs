/*
 * Registration outcomes; Success is 0, as the first unassigned member.
 */
namespace BusinessLogic.Shared.MemberBusinessLogic.Enums
{
    public enum RegisterMemberResultStatus
    {
        Success,
        Fail,
        CardNumberExist
    }
}
