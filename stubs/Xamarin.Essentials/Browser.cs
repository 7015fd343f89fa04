// Stand-in for Xamarin.Essentials.Browser: opens a web page in the device's browser. This machine
// shows no browser; each page the app opens is kept in OpenedPages, with its launch options, for
// the host or a test to read.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Browser
    {
        private static readonly object SyncRoot = new object();
        private static readonly List<KeyValuePair<Uri, BrowserLaunchOptions>> Opened = new List<KeyValuePair<Uri, BrowserLaunchOptions>>();

        public static IReadOnlyList<KeyValuePair<Uri, BrowserLaunchOptions>> OpenedPages
        {
            get { lock (SyncRoot) return Opened.ToArray(); }
        }

        public static Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
        {
            if (uri == null)
            {
                throw new ArgumentNullException(nameof(uri));
            }

            lock (SyncRoot)
            {
                Opened.Add(new KeyValuePair<Uri, BrowserLaunchOptions>(uri, options ?? new BrowserLaunchOptions()));
            }

            return Task.FromResult(true);
        }
    }
}
