/*
 * Member login, by credentials or by social media, yields MemberLoginResponse, and clerk login
 * yields ClerkLoginResponse. Each result comes in ServiceResult, and none of the calls takes a
 * CancellationToken.
 */
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.DTO.Auth;

namespace BusinessLogic.Interfaces
{
    public interface IAuthBusinessLogic
    {
        Task<ServiceResult<MemberLoginResponse>> LoginMemberAsync(MemberLoginRequest memberLoginRequest);

        Task<ServiceResult<MemberLoginResponse>> LoginMemberAsync(LoginSocialMediaMemberRequest socialMediaMemberLoginRequest);

        Task<ServiceResult<ClerkLoginResponse>> LoginClerkAsync(LoginClerkRequest loginClerkRequest);
    }
}
