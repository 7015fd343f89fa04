using Android.OS;
using NORRATEC.Framework.Forms;
using Xamarin.Forms.Platform.Android;

namespace NORRATEC.Start
{
    /// <summary>
    /// The app's Android screen: starts the framework and the Forms platform, then loads the App.
    /// </summary>
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            NorratecFrameworkForms.Init(this);
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            Rg.Plugins.Popup.Popup.Init(this);

            LoadApplication(new App());
        }
    }
}
