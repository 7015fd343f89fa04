/*
 * Returns the MemberId of the member created from social media.
 */
namespace ApiService.DTO.Member
{
    public class CreateSocialMediaMemberResponse
    {
        public long MemberId { get; set; }
    }
}
