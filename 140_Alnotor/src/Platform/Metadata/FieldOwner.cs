namespace Alnotor.Platform.Metadata
{
    using System;

    /// <summary>
    /// Each member is one bit, 1 to 64 (Object &lt;&lt; 6), so owners combine with |; no member is
    /// 0.
    /// </summary>
    [Flags]
    public enum FieldOwner
    {
        Object = 0x01,

        PackedProduct = Object << 1, // an addition to standard product which deals with boxes and packs

        Product = Object << 2, // product which describes its content

        Document = Object << 3,

        DocumentItem = Object << 4,

        Table = Object << 5,

        Row = Object << 6
    }
}
