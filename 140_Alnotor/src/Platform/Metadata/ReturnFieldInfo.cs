/*
 * Declares the return field descriptor, which builds directly on FieldInfoBase with no indexing
 * flags, and a collection of such descriptors. Both can be built empty or from an XML schema and
 * formatter passed to the base.
 */
#region Using Directives


using Alnotor.Warehouse;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection;

#endregion

namespace Alnotor.Platform.Metadata
{
    /// <summary>
    /// Listing IXmlSelfSerializable again adds no implementation here; calls still reach
    /// FieldInfoBase's explicit WriteObjectData.
    /// </summary>
    public class ReturnFieldInfo : FieldInfoBase, IXmlSelfSerializable
    {
        public ReturnFieldInfo()
            : base()
        {
        }

        public ReturnFieldInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater)
            : base(schema, formater)
        {
        }
    }

    public class ReturnFieldInfoCollection : FieldInfoCollection<ReturnFieldInfo>
    {
        public ReturnFieldInfoCollection()
            : base()
        {
        }

        public ReturnFieldInfoCollection(XmlSerializationSchema schema, XmlSerializationFormatter formater)
            : base(schema, formater)
        {
        }
    }

}
