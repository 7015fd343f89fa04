// Stand-in for Mono.Android (Android.Webkit.WebStorage): the web storage of the app's web views,
// per origin. There is no web view here; the host records the origins that stored data.
using System.Collections.Generic;
using System.Linq;

namespace Android.Webkit
{
    public class WebStorage : Java.Lang.Object
    {
        private readonly HashSet<string> _origins = new HashSet<string>();

        private WebStorage()
        {
        }

        public static WebStorage Instance { get; } = new WebStorage();

        /// <summary>
        /// The origins holding data.
        /// </summary>
        public IReadOnlyCollection<string> Origins
        {
            get { lock (_origins) return _origins.ToList(); }
        }

        /// <summary>
        /// Host side: a page of this origin stored data.
        /// </summary>
        public void RecordOrigin(string origin)
        {
            lock (_origins)
            {
                _origins.Add(origin);
            }
        }

        public void DeleteAllData()
        {
            lock (_origins)
            {
                _origins.Clear();
            }
        }
    }
}
