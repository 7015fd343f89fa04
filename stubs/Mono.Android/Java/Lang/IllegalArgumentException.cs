// Stand-in for Mono.Android (Java.Lang.IllegalArgumentException): what Android APIs throw for an
// argument they refuse.
namespace Java.Lang
{
    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message)
        {
        }
    }
}
