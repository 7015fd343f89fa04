using Android.Content;
using NORRATEC.Mvvm.Controls;
using NORRATEC.Mvvm.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using System.Linq;
using Plugin.CurrentActivity;

namespace NORRATEC.Android.Shared.Renderers
{
    /// <summary>
    /// Provide the Android renderers for the <see cref="Xamarin.Forms.Frame"/> control.
    /// </summary>
    public class CustomFrameRenderer : Xamarin.Forms.Platform.Android.FastRenderers.FrameRenderer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomFrameRenderer"/> class. 
        /// </summary>
        /// <param name="context">The native object context.</param>
        public CustomFrameRenderer(Context context) : base(context)
        {
        }

        /// <inheritdoc />
        protected override void OnElementChanged(ElementChangedEventArgs<Frame> e)
        {
            // The base renderer must process the element first, otherwise the elevation set below
            // could be overwritten.
            base.OnElementChanged(e);

            // Implement the drop shadow render on Android
            var element = e.NewElement;
            if (element is CustomFrame customFrame)
            {
                // Only the first DropShadowEffect is used; the effect radius is converted to
                // pixels and applied as native elevation, which Android draws as the shadow.
                var dropShadowEffect = customFrame.Effects.FirstOrDefault(x => x is DropShadowEffect) as DropShadowEffect;
                if (dropShadowEffect != null)
                {
                    Elevation = CrossCurrentActivity.Current.Activity.ToPixels(dropShadowEffect.Radius);
                }
            }
        }
    }
}
