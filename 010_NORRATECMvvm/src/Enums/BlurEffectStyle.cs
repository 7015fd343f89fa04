/*
 * Lists six blur effect styles, with ExtraLight as value zero.
 */
namespace NORRATEC.Mvvm.Enums
{
    public enum BlurEffectStyle
    {
        ExtraLight, Light, Dark, ExtraDark, Prominent, Regular
    }
}
