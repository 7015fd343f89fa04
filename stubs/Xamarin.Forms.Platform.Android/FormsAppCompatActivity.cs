// Stand-in for Xamarin.Forms.Platform.Android.FormsAppCompatActivity: the activity that hosts a
// Xamarin.Forms Application. Headless there is no view to attach: loading the application makes
// it the current one and starts it; leaving the screen and coming back send sleep and resume.
using Android.App;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        private Application _application;
        private bool _isPaused;

        protected void LoadApplication(Application application)
        {
            _application = application;
            global::Xamarin.Forms.Application.SetCurrentApplication(application);
            application.SendStart();
        }

        /// <summary>
        /// Leaving the screen puts the application to sleep; coming back after that resumes it.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            if (_application != null)
            {
                _isPaused = true;
                _application.SendSleep();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (_application != null && _isPaused)
            {
                _isPaused = false;
                _application.SendResume();
            }
        }
    }
}
