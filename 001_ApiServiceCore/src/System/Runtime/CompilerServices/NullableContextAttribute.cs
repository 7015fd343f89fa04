#if NETSTANDARD2_0

namespace System.Runtime.CompilerServices
{
	[AttributeUsage(
        AttributeTargets.Class |     
        AttributeTargets.Delegate | 
        AttributeTargets.Interface |
        AttributeTargets.Method |
        AttributeTargets.Struct,
        AllowMultiple = false,
        Inherited = false)]

#pragma warning disable IDE0060 // Remove unused parameter
    internal sealed class NullableContextAttribute : Attribute
    {
        public readonly byte Flag;

        public NullableContextAttribute(byte _)
        {
            Flag = _;
        }
    }
#pragma warning restore IDE0060 // Remove unused parameter
}

#endif
