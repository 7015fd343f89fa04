/*
 * Online menu page kind: the default page at zero, or a featured product page.
 */
namespace ApiService.DTO.Enums
{
    public enum OnlineMenuPageType
    {
        Default = 0,
        FeaturedProductPage = 1,
    }
}
