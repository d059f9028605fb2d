/*
 * Local definitions of the attributes the C# compiler uses to record nullable reference
 * annotations, each single-use, not inherited and tagged as embedded.
 */
namespace System.Runtime.CompilerServices
{
    [System.AttributeUsage(AttributeTargets.Class | AttributeTargets.Event | AttributeTargets.Field | AttributeTargets.GenericParameter | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = false)]
    [Microsoft.CodeAnalysis.EmbeddedAttribute]
    internal sealed partial class NullableAttribute : System.Attribute
    {
        public NullableAttribute(byte b)
        {
            // A single byte is wrapped in a one-element array, so both constructors fill
            // NullableFlags in the same form.
            NullableFlags = new byte[] { b };
        }

        public NullableAttribute(byte[] b)
        {
            NullableFlags = b;
        }
    }

    [System.AttributeUsage(AttributeTargets.Class | AttributeTargets.Delegate | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
    [Microsoft.CodeAnalysis.EmbeddedAttribute]
    internal sealed partial class NullableContextAttribute : System.Attribute
    {
        public NullableContextAttribute(byte b)
        {
            // Stores one flag as the default nullability for members inside the annotated type or
            // method.
            Flag = b;
        }
    }
}
