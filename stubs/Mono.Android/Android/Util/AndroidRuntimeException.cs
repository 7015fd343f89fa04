// Stand-in for Mono.Android (Android.Util.AndroidRuntimeException): a framework rule broken.
namespace Android.Util
{
    public class AndroidRuntimeException : Java.Lang.RuntimeException
    {
        public AndroidRuntimeException(string message) : base(message)
        {
        }
    }
}
