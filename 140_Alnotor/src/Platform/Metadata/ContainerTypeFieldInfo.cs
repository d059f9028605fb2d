/*
 * Declares the container-type field descriptor and a collection of such descriptors; neither adds
 * members of its own. Each has a parameterless constructor and one that reads state from an XML
 * schema and formatter, passing both unchanged to its base.
 */
#region Using Directives


using Alnotor.Warehouse;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection;

#endregion

namespace Alnotor.Platform.Metadata
{
    public class ContainerTypeFieldInfo: Ean128FieldInfo
    {
        public ContainerTypeFieldInfo()
            : base()
        {
        }

        public ContainerTypeFieldInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater)
            : base(schema, formater)
        {
        }
    }

    public class ContainerTypeFieldInfoCollection : FieldInfoCollection<ContainerTypeFieldInfo>
    {
        public ContainerTypeFieldInfoCollection()
            : base()
        {
        }

        public ContainerTypeFieldInfoCollection(XmlSerializationSchema schema, XmlSerializationFormatter formater)
            : base(schema, formater)
        {
        }
    }

}
