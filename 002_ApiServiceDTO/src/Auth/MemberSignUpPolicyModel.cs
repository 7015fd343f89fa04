/*
 * Wraps the member password policy that applies at sign-up.
 */
namespace ApiService.DTO.Auth
{
    public class MemberSignUpPolicyModel
    {
        public MemberPasswordPolicyModel PasswordPolicy { get; set; }
    }
}
