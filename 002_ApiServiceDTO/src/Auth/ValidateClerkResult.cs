/*
 * Carries a single flag saying whether the clerk's email is unique.
 */
namespace ApiService.DTO.Auth
{
    public struct ValidateClerkResult
    {
        public bool IsEmailUnique { get; set; }
    }
}
