/*
 * Request auth settings that start with an empty key and no auth schema. JwtToken stays null until
 * it is set.
 */
using ApiService.Core.Enums;

namespace ApiService.Core.DTO
{
    public class ApiAuthModel
    {
        public string Key { get; set; }
        public string JwtToken { get; set; }
        public AuthSchemaType SchemaType { get; set; }

        public ApiAuthModel()
        {
            Key = string.Empty;
            SchemaType = AuthSchemaType.NoAuthSchema;
        }
    }
}
