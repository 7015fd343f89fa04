/*
 * Empty marker attribute; C# attaches this name to readonly structs such as AccountChargeRequest.
 */
namespace System.Runtime.CompilerServices
{
    internal sealed class IsReadOnlyAttribute : Attribute
    {
    }
}
