/*
 * The enum is byte-backed, and Images is 0, so an unset value reads as Images.
 */
namespace NORRATEC.Interfaces.Enums
{
    public enum DirectoryType : byte
    {
        Images,
    }
}
