// Stand-in for Mono.Android (Java.Lang.RuntimeException).
namespace Java.Lang
{
    public class RuntimeException : Exception
    {
        /// <summary>
        /// Only the message constructor exists here; Mono.Android's class also has parameterless
        /// and cause-taking ones.
        /// </summary>
        public RuntimeException(string message) : base(message)
        {
        }
    }
}
