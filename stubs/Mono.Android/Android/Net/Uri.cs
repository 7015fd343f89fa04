// Stand-in for Mono.Android (Android.Net.Uri): an address as Android parses it, leniently: any
// text parses, and the scheme is what comes before the first ':'.
namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string _uriString;

        private Uri(string uriString)
        {
            _uriString = uriString;
            var colon = uriString.IndexOf(':');
            Scheme = colon > 0 ? uriString.Substring(0, colon) : null;
        }

        public string Scheme { get; }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => _uriString;
    }
}
