/*
 * A frame holding a border thickness and dash and gap lengths, with defaults set at construction.
 */
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Controls
{
    public class DashedFrame : Frame
    {
        public DashedFrame()
        {
            BorderThickness = 1;
            Padding = 0;
            BorderDashLength = 10;
            BorderSpaceLength = 5;
        }

        /// <summary>
        /// These are plain properties rather than bindable ones, so data bindings cannot target
        /// them.
        /// </summary>
        public double BorderThickness { get; set; }
        public int BorderDashLength { get; set; }
        public int BorderSpaceLength { get; set; }
    }
}
