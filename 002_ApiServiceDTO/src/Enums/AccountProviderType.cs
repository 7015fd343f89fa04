/*
 * Byte-backed provider kinds; TASK is zero, so an unset field of this type holds TASK.
 */
namespace ApiService.DTO.Enums
{
    public enum AccountProviderType : byte
    { 
        TASK, 
        Ralvefen
    }
}
