/*
 * Searches a layout depth-first, through nested layouts, for an element that is both focused and
 * visible. It returns the first match in child order, or null.
 */
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Extensions
{
    public static class LayoutExtensions
    {
        public static VisualElement GetFocusedChild(this Layout layout)
        {
            foreach (var childItem in layout.Children)
            {
                // A child layout is only searched, never returned itself, even when it has focus.
                if (childItem.GetType().IsOrInherits(typeof(Layout)))
                {
                    var focusedChild = GetFocusedChild((Layout)childItem);
                    if (focusedChild != null)
                    {
                        return focusedChild;
                    }
                }
                else
                {
                    var visualChild = childItem as VisualElement;
                    // A focused element that is hidden is skipped, and the search goes on.
                    if (visualChild != null && visualChild.IsFocused && visualChild.IsVisible)
                    {
                        return visualChild;
                    }
                }
            }

            return null;
        }
    }
}
