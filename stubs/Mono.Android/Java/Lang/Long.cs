// Stand-in for Mono.Android (Java.Lang.Long): the limits of a Java long.
namespace Java.Lang
{
    public sealed class Long : Object
    {
        public const long MaxValue = long.MaxValue;
    }
}
