/*
 * Link between a social media id, an app and a member id, with email.
 */
namespace ApiService.DTO.Member
{
    public class SocialMediaMemberModel
    {
        public string SocialMediaId { get; set; }

        public int AppId { get; set; }

        public long MemberId { get; set; }

        public string Email { get; set; }
    }
}
