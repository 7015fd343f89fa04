namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// netstandard2.1 lacks this marker type, which records and init-only properties need.
    /// </summary>
    internal static class IsExternalInit
    {
    }
}
