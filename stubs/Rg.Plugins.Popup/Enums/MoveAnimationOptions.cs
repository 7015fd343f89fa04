// Stand-in for Rg.Plugins.Popup (Rg.Plugins.Popup.Enums.MoveAnimationOptions): the screen edge a
// popup moves in from or out to.
namespace Rg.Plugins.Popup.Enums
{
    public enum MoveAnimationOptions
    {
        Center,
        Left,
        Right,
        Top,
        Bottom
    }
}
