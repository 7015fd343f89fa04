/*
 * TaskUser that adds a MemberLoginType and a country id. It is not sealed, unlike the other user
 * kinds.
 */
using ApiService.Core.Authentication.Abstraction;
using ApiService.DTO.Enums;

namespace ApiService.Core.Authentication.Users
{
    public class TaskMember : TaskUser
    {
        public MemberLoginType LoginType { get; }
        public int CountryId { get; }

        public TaskMember(
            string login,
            string password,
            MemberLoginType loginType,
            int countryId)
            : base(login, password)
        {
            LoginType = loginType;
            CountryId = countryId;
        }
    }
}
