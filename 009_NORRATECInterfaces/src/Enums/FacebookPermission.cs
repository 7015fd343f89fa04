/*
 * Facebook permissions a caller can request, each carrying its request string in a Description
 * attribute.
 */
using System.ComponentModel;

namespace NORRATEC.Interfaces.Enums
{
    public enum FacebookPermission
    {
        [Description("email")]
        Email,
        [Description("user_birthday")]
        Birthday,
        [Description("gender")]
        Gender
    }
}
