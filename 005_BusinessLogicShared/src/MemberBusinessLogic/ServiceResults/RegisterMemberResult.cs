/*
 * Pairs a registration status with the resulting MemberModel; both are read-only after
 * construction, and the constructor does not check that the model fits the status.
 */
using ApiService.DTO.Member;
using BusinessLogic.Shared.MemberBusinessLogic.Enums;

namespace BusinessLogic.Shared.MemberBusinessLogic.ServiceResults
{
    public class RegisterMemberResult
    {
        public RegisterMemberResultStatus Result { get; }

        public MemberModel Model { get; }

        public RegisterMemberResult(RegisterMemberResultStatus result, MemberModel model)
        {
            Result = result;
            Model = model;
        }
    }
}
