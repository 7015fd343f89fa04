/*
 * Request body with the email address of a member who forgot a password.
 */
namespace ApiService.DTO.Member
{
    public class MemberForgotPasswordRequestModel
    {
        public string MemberEmail { get; set; }
    }
}
