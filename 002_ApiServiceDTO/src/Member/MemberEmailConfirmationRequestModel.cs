/*
 * Request body with the email address for a member email confirmation.
 */
namespace ApiService.DTO.Member
{
    public class MemberEmailConfirmationRequestModel
    {
        public string MemberEmail { get; set; }
    }
}
