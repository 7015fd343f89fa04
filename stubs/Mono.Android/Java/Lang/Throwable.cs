// Stand-in for Mono.Android (Java.Lang.Throwable): a Java exception seen from managed code.
namespace Java.Lang
{
    public class Throwable : System.Exception
    {
        public Throwable(string message) : base(message)
        {
        }
    }
}
