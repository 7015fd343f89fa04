// Stand-in for Xamarin.Forms.Platform.Android (FastRenderers.FrameRenderer): the native view of a
// Frame. Given its element, it draws the frame's shadow as elevation: 2 dp with HasShadow, none
// without.
using Android.Content;

namespace Xamarin.Forms.Platform.Android.FastRenderers
{
    public class FrameRenderer : global::Android.Views.View
    {
        private const double ShadowElevation = 2;

        public FrameRenderer(Context context) : base(context)
        {
        }

        public Frame Element { get; private set; }

        /// <summary>
        /// Host side: the platform hands the renderer the element it draws.
        /// </summary>
        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            Element = (Frame)element;
            OnElementChanged(new ElementChangedEventArgs<Frame>(oldElement, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<Frame> e)
        {
            if (e.NewElement != null)
            {
                Elevation = e.NewElement.HasShadow ? Context.ToPixels(ShadowElevation) : 0f;
            }
        }
    }
}
