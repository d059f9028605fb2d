/*
 * Declares the location field descriptor, an indexed field with nothing added, and a collection of
 * such descriptors. Both can be built empty or from an XML schema and formatter, and the
 * descriptor can also be built from a name and type code.
 */
#region Using Directives


using Alnotor.Warehouse;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection;

#endregion

namespace Alnotor.Platform.Metadata
{
    public class LocationFieldInfo : IndexedFieldInfo
    {
        public LocationFieldInfo()
            : base()
        {
        }

        public LocationFieldInfo(string name, FieldTypeCode fieldType)
            : base(name, fieldType)
        {
        }

        public LocationFieldInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater)
            : base(schema, formater)
        {
        }

    }

    public class LocationFieldInfoCollection : FieldInfoCollection<LocationFieldInfo>
    {
        /// <summary>
        /// With no base call written, this constructor runs the collection's parameterless base
        /// constructor.
        /// </summary>
        public LocationFieldInfoCollection()
        {
        }

        public LocationFieldInfoCollection(XmlSerializationSchema schema, XmlSerializationFormatter formater)
            : base(schema, formater)
        {
        }

    }
    
}
