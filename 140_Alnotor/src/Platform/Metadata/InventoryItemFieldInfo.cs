/*
 * Declares the inventory item field descriptor, an indexed field with nothing added, and a
 * collection of such descriptors. Each type has a parameterless constructor and one that reads its
 * state from an XML schema and formatter through its base.
 */
#region Using Directives


using Alnotor.Warehouse;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection;

#endregion

namespace Alnotor.Platform.Metadata
{
    public class InventoryItemFieldInfo : IndexedFieldInfo
    {
        public InventoryItemFieldInfo()
            : base()
        {
        }

        public InventoryItemFieldInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater)
            : base(schema, formater)
        {
        }

    }

    public class InventoryItemFieldInfoCollection : FieldInfoCollection<InventoryItemFieldInfo>
    {
        public InventoryItemFieldInfoCollection()
            :base()
        {
        }

        public InventoryItemFieldInfoCollection(XmlSerializationSchema schema, XmlSerializationFormatter formater)
            : base(schema, formater)
        {
        }
    }
}
