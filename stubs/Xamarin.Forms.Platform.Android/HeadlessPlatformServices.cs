// Stand-in for Xamarin.Forms.Platform.Android (the Android platform services): the same answers
// the device gives where they need no screen (platform name, named sizes, hashes, timers, the
// animation ticker), run in-process. There is no UI thread: work sent to the main thread runs at
// once on the caller's thread, and the ticker serialises animation steps behind one lock.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class HeadlessPlatformServices : IPlatformServices
    {
        /// <summary>
        /// Size every native control reports when measured, as there is no renderer to ask.
        /// </summary>
        private const double NativeControlSize = 40;

        private static readonly HttpClient HttpClient = new HttpClient();

        public bool IsInvokeRequired => false;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => action();

        public Ticker CreateTicker() => new HeadlessTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                var builder = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                {
                    builder.Append(b.ToString("x2"));
                }

                return builder.ToString();
            }
        }

        /// <summary>
        /// Material text sizes in dp, as the Android platform maps them.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            => HttpClient.GetStreamAsync(uri);

        public IIsolatedStorageFile GetUserStoreForApplication() => new HeadlessIsolatedStorageFile();

        /// <summary>
        /// No browser to hand the address to.
        /// </summary>
        public void OpenUriAction(Uri uri)
        {
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Task.Run(async () =>
            {
                do
                {
                    await Task.Delay(interval).ConfigureAwait(false);
                }
                while (callback());
            });
        }

        /// <summary>
        /// The host owns the process; it ends when the host stops.
        /// </summary>
        public void QuitApplication()
        {
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            var size = new Size(Math.Min(NativeControlSize, widthConstraint), Math.Min(NativeControlSize, heightConstraint));
            return new SizeRequest(size, size);
        }
    }
}
