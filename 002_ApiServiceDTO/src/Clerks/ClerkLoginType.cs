/*
 * Kinds of identifier a clerk can log in with; Email is zero, so it is the default.
 */
namespace ApiService.DTO.Clerks
{
    public enum ClerkLoginType
    {
      Email,
      ClerkID,
      ClerkAlphaName
    }
}
