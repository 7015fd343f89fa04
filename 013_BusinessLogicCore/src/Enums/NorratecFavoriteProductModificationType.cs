/*
 * Kinds of favourite ingredient change; no member has the default value 0.
 */
namespace BusinessLogic.Core.Enums
{
    public enum NorratecFavoriteProductModificationType
    {
        Addition = 1,
        Modification = 2,
        Removal = 3
    }
}
