using Xamarin.Forms;

namespace NORRATEC.Mvvm.Controls
{
    /// <summary>
    /// A picker drawn with an underline only; the line is the renderer's part.
    /// </summary>
    public class LinePicker : Picker
    {
    }
}
