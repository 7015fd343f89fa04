/*
 * Byte-backed ingredient roles with explicit values, from Default at 0 to Obligatory at 3.
 */
namespace ApiService.DTO.Enums
{
    public enum IngredientMode : byte
    {
        Default = 0,
        Optional = 1,
        ForSwapsOnly = 2,
        Obligatory = 3
    }
}
