/*
 * Social media kinds; Facebook is 1, so zero names none.
 */
namespace ApiService.DTO.Enums
{
    public enum SocialMediaType
    {
        Facebook = 1
    }
}
