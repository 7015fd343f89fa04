#if NETSTANDARD2_0

namespace System.Runtime.CompilerServices
{
	[AttributeUsage(
        AttributeTargets.Class |
        AttributeTargets.Event |
        AttributeTargets.Field |
        AttributeTargets.GenericParameter |
        AttributeTargets.Parameter |
        AttributeTargets.Property |
        AttributeTargets.ReturnValue,
        AllowMultiple = false,
        Inherited = false)]
    #pragma warning disable IDE0060 // Remove unused parameter
    internal sealed class NullableAttribute : Attribute
    {
        public readonly byte[] NullableFlags;

        public NullableAttribute(byte _)
        {
            NullableFlags = new byte[] { _ };
        }

        public NullableAttribute(byte[] _)
        {
            NullableFlags = _;
        }
    }
    #pragma warning restore IDE0060 // Remove unused parameter
}

#endif
