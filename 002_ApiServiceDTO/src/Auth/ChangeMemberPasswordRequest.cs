/*
 * Request body carrying a member's old password and the new one.
 */
namespace ApiService.DTO.Auth
{
    public class ChangeMemberPasswordRequest
    {
        public string OldPassword { get; set; }

        public string NewPassword { get; set; }
    }
}
