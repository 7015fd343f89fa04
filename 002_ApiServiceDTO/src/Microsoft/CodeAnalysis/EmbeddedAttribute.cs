/*
 * Empty internal marker attribute; C# uses this name to keep such helper types local to one
 * assembly.
 */
namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
