/*
 * Product section kinds; Default is 0, so unset values read as Default.
 */
namespace BusinessLogic.Core.Enums
{
    public enum NorratecProductSectionType
    {
        Default = 0,
        Optional = 1
    }
}
