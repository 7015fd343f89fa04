/*
 * A login-and-password member with a login type and optional country id and card data. The class
 * is not sealed, so a derived class would still report UserType.TaskMember.
 */
using ApiService.DTO.Enums;
using NORRATEC.Core.Auth.Abstraction;

namespace NORRATEC.Core.Auth.Users
{
    public class TaskMember : TaskUser
    {
        public MemberLoginType LoginType { get; }
        public int? CountryId { get; }
        public PaymentData? PaymentData { get; }

        public TaskMember(AuthData authData, string login, string password, MemberLoginType loginType,
            int? countryId = null, PaymentData? paymentData = null) : base(authData, login, password)
        {
            LoginType = loginType;
            CountryId = countryId;
            PaymentData = paymentData;
        }
    }
}
