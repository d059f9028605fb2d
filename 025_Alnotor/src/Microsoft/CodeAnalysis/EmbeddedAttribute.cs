/*
 * Marker attribute, applied to itself, that tags compiler-support types as embedded.
 */
namespace Microsoft.CodeAnalysis
{
    [EmbeddedAttribute]
    internal sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
