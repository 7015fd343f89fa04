using System;
using Android.App;
using NORRATEC.Logging;

namespace NORRATEC.Start
{
    /// <summary>
    /// The host's part of the Android start: creates the app's activity and runs its OnCreate,
    /// which loads and starts the App, and shows it; says which page is shown and keeps the app
    /// running until standard input closes, then leaves and destroys the activity. Errors the app
    /// logs are written to standard error.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Logger.ErrorLogged += (sender, e) => Console.Error.WriteLine("[NORRATEC][Error] " + e.GetException().Message);

            var instrumentation = new Instrumentation();
            var activity = new MainActivity();
            instrumentation.CallActivityOnCreate(activity, null);
            instrumentation.CallActivityOnResume(activity);

            var page = Xamarin.Forms.Application.Current.MainPage;
            Console.WriteLine($"Showing {page.GetType().Name}: {page.Title}");

            while (Console.ReadLine() != null)
            {
            }

            instrumentation.CallActivityOnPause(activity);
            instrumentation.CallActivityOnDestroy(activity);
        }
    }
}
