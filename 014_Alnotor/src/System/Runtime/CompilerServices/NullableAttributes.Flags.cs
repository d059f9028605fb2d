namespace System.Runtime.CompilerServices
{
    // The rest of the nullable metadata attributes (NullableAttributes.cs): the flags their constructors keep, as the
    // compiler's own copies hold them; in no part.
    internal sealed partial class NullableAttribute
    {
        public readonly byte[] NullableFlags;
    }

    internal sealed partial class NullableContextAttribute
    {
        public readonly byte Flag;
    }
}
