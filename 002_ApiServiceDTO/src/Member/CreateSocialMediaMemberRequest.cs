/*
 * Creates a member from a social media sign-in: social media id, app id, email and names.
 */
namespace ApiService.DTO.Member
{
    public class CreateSocialMediaMemberRequest
    {
        public string SocialMediaId { get; set; }

        public int AppId { get; set; }

        public string EmailAddress { get; set; }

        public string MemberName { get; set; }

        public string MemberSurname { get; set; }
    }
}
