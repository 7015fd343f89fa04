// Stand-in for Xamarin.Firebase.Analytics (Firebase.Analytics.FirebaseAnalytics): the app's
// analytics. There is no Firebase project to send to, so the user id and the logged events (name
// and a copy of their parameters) are kept for the host to read.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        private static readonly FirebaseAnalytics Instance = new FirebaseAnalytics();

        private readonly object _syncRoot = new object();
        private readonly List<(string Name, Bundle Parameters)> _events = new List<(string, Bundle)>();
        private string _userId;

        private FirebaseAnalytics()
        {
        }

        public static FirebaseAnalytics GetInstance(Context context) => Instance;

        /// <summary>
        /// The user id set last (null: none or cleared).
        /// </summary>
        public string UserId
        {
            get { lock (_syncRoot) return _userId; }
        }

        /// <summary>
        /// The events logged so far, oldest first; Parameters is null for an event logged without.
        /// </summary>
        public IReadOnlyList<(string Name, Bundle Parameters)> LoggedEvents
        {
            get { lock (_syncRoot) return _events.ToList(); }
        }

        public void SetUserId(string id)
        {
            lock (_syncRoot)
            {
                _userId = id;
            }
        }

        public void LogEvent(string name, Bundle parameters)
        {
            lock (_syncRoot)
            {
                _events.Add((name, parameters == null ? null : new Bundle(parameters)));
            }
        }
    }
}
