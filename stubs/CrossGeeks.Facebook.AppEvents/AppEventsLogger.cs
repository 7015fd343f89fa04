// Stand-in for the Facebook app-events SDK (CrossGeeks.Facebook.AppEvents.AppEventsLogger): logs
// the app's events for Facebook analytics. There is no Facebook app to send to, so the logged
// events (name, value to sum, a copy of their parameters) are kept for the host to read.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;

namespace CrossGeeks.Facebook.AppEvents
{
    public class AppEventsLogger : Java.Lang.Object
    {
        private static readonly List<(string Name, double ValueToSum, Bundle Parameters)> Events =
            new List<(string, double, Bundle)>();

        private AppEventsLogger()
        {
        }

        /// <summary>
        /// The events logged so far, oldest first; Parameters is null for an event logged without.
        /// </summary>
        public static IReadOnlyList<(string Name, double ValueToSum, Bundle Parameters)> LoggedEvents
        {
            get { lock (Events) return Events.ToList(); }
        }

        public static AppEventsLogger NewLogger(Context context) => new AppEventsLogger();

        public void LogEvent(string eventName, double valueToSum) => Add(eventName, valueToSum, null);

        public void LogEvent(string eventName, double valueToSum, Bundle parameters) =>
            Add(eventName, valueToSum, new Bundle(parameters));

        private static void Add(string eventName, double valueToSum, Bundle parameters)
        {
            lock (Events)
            {
                Events.Add((eventName, valueToSum, parameters));
            }
        }
    }
}
