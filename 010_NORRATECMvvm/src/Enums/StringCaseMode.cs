/*
 * Selects lower, upper or camel case, with Lower as the zero default.
 */
namespace NORRATEC.Mvvm.Enums
{
    public enum StringCaseMode
    {
        Lower,
        Upper,
        Camel
    }
}
