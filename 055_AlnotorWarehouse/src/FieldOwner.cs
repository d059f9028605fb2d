/*
 * Defines flags for owner kinds, each a distinct power of two, so values combine with bitwise OR.
 */
namespace Alnotor.Warehouse {
    using System;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    [Flags]
    public enum FieldOwner {
        Object = 0x0001,
        PackedProduct = 0x0002,
        Product = 0x0004,
        Document = 0x0008,
        DocumentItem = 0x0010,
        Table = 0x0020,
        Row = 0x0040
    };
}
