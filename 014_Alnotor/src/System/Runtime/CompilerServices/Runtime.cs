/*
 * Attribute types that the C# compiler finds by their full name to record nullable annotations.
 * Declaring them here lets code with nullable annotations build where the framework lacks these
 * types.
 */
using System;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method |
        AttributeTargets.Interface | AttributeTargets.Delegate, Inherited = false, AllowMultiple = false)]
    sealed partial class NullableContextAttribute : Attribute
    {
        /// <summary>
        /// Stores the single context byte exactly as it is passed in.
        /// </summary>
        public NullableContextAttribute(byte d) => Flag = d;
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Event | AttributeTargets.Field | AttributeTargets.GenericParameter |
        AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.ReturnValue, Inherited = false, AllowMultiple = false)]
    sealed partial class NullableAttribute : Attribute
    {
        /// <summary>
        /// Wraps the single byte in a one-element array, so both constructors leave NullableFlags
        /// as an array.
        /// </summary>
        public NullableAttribute(byte d) => NullableFlags = new byte[] { d };
        public NullableAttribute(byte[] d) => NullableFlags = d;
    }
}

namespace Microsoft.CodeAnalysis
{
    sealed class EmbeddedAttribute : Attribute
    {
        public EmbeddedAttribute() { }
    }
}
