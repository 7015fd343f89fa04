// Stand-in for Mono.Android (Android.Views.Window): an activity's window and its flags (e.g.
// full screen, which hides the status bar).
namespace Android.Views
{
    public class Window : Java.Lang.Object
    {
        internal Window()
        {
        }

        public WindowManagerFlags Flags { get; private set; }

        /// <summary>
        /// The window's top-level view.
        /// </summary>
        public View DecorView { get; } = new View(null);

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;

        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
    }
}
