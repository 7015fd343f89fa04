/*
 * Member sex options; Female is zero, so an unset value reads Female.
 */
namespace ApiService.DTO.Enums
{
    public enum MemberSex
    {
        Female,
        Male,
        RatherNotAnswer,
    }
}
