/*
 * Lists the authentication schemes an authenticator can report through SchemaType.
 */
namespace ApiService.Core.Enums
{
	public enum AuthSchemaType
	{
		NoAuthSchema,
		ApiKeyAuthSchema,
		SessionIdAuthSchema,
		JWT,
		V3Schema
	}
}
