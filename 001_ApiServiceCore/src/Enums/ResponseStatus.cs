/*
 * Defines byte-backed status codes for API responses, with Success as zero.
 */
namespace ApiService.Core.Enums
{
	public enum ResponseStatus : byte
	{
		Success,
		InvalidUserNameOrPassword,
		WrongSessionId,
		SessionExpired,
		ExternalError,
		Error,
		DataError,
		ServerError,
		/// <summary>
		/// The explicit 9 leaves value 8 unassigned, so AccessDenied through Timeout take the
		/// values 10 to 13.
		/// </summary>
		UnknownError = 9,
		AccessDenied,
		ReadOnly,
		InvalidData,
		Timeout
	}
}
