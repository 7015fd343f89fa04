using Xamarin.Forms;

namespace NORRATEC.Mvvm.Effects
{
    /// <summary>
    /// A drop shadow under a view, drawn by the platform effect registered as
    /// "NORRATEC.DropShadowEffect" (Android frames read it in CustomFrameRenderer).
    /// </summary>
    public class DropShadowEffect : RoutingEffect
    {
        public DropShadowEffect() : base("NORRATEC.DropShadowEffect")
        {
        }

        public float XOffset { get; set; }

        public float YOffset { get; set; }

        public float Opacity { get; set; }

        public float Radius { get; set; }

        public Color Color { get; set; }
    }
}
