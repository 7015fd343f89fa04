// Stand-in for Xamarin.Forms.Platform.Android.FormsAppCompatActivity: the activity that hosts a
// Xamarin.Forms Application. Headless there is no view to attach: loading the application makes
// it the current one and starts it; leaving the screen and coming back send sleep and resume. As
// the platform's renderers and popup manager do, it shows the application's main page (each one it
// gets), so the page is platform-enabled, and shows the current application's alerts on standard
// output, where the user answers them.
using System;
using System.ComponentModel;
using System.Linq;
using Android.App;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        private Application _application;
        private bool _isPaused;

        /// <summary>
        /// The user at an alert: true taps its accept button, false its cancel button, null leaves
        /// it open. Unset (the host's case), the user dismisses every alert with its cancel button;
        /// a test may set another answer.
        /// </summary>
        public static Func<AlertArguments, bool?> AlertAnswer { get; set; }

        protected void LoadApplication(Application application)
        {
            _application = application;
            global::Xamarin.Forms.Application.SetCurrentApplication(application);
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, ShowAlert);
            application.PropertyChanged += OnApplicationPropertyChanged;
            ShowMainPage();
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

        protected override void OnDestroy()
        {
            base.OnDestroy();
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            if (_application != null)
            {
                _application.PropertyChanged -= OnApplicationPropertyChanged;
            }
        }

        private void OnApplicationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(global::Xamarin.Forms.Application.MainPage))
            {
                ShowMainPage();
            }
        }

        private void ShowMainPage()
        {
            if (_application.MainPage != null)
            {
                _application.MainPage.IsPlatformEnabled = true;
            }
        }

        private void ShowAlert(Page page, AlertArguments alert)
        {
            if (global::Xamarin.Forms.Application.Current != _application)
            {
                return;
            }

            var text = new[] { alert.Title, alert.Message }.Where(part => !string.IsNullOrEmpty(part));
            var buttons = new[] { alert.Accept, alert.Cancel }.Where(button => button != null).Select(button => "[" + button + "]");
            Console.WriteLine($"Alert: {string.Join(": ", text)} {string.Join(" ", buttons)}");
            var answer = AlertAnswer == null ? false : AlertAnswer(alert);
            if (answer.HasValue)
            {
                alert.SetResult(answer.Value);
            }
        }
    }
}
