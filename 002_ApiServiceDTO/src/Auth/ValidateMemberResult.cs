/*
 * Result of a member check: an optional member id plus flags for mobile validation, email
 * validation and online registration.
 */
namespace ApiService.DTO.Auth
{
  public struct ValidateMemberResult
  {
    public long? Id { get; set; }

    public bool IsMobileValidated { get; set; }

    public bool IsEmailValidated { get; set; }

    public bool IsOnlineRegistered { get; set; }
  }
}
