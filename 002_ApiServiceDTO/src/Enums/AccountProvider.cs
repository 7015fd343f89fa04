/*
 * Names the account providers, each stored as a single byte.
 */
namespace ApiService.DTO.Enums {
    public enum AccountProvider : byte {
        /// <summary>
        /// Value 0, so this is the enum's default value.
        /// </summary>
        TASK,
        Ralvefen
    }
}
