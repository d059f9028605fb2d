/*
 * Reads an environment description from the attributes of the current XML element: a numeric
 * version, a last-update time converted through Convertion, and an id. WriteObjectData has an
 * empty body.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
    [Guid("2FC9E1E6-914B-4251-9065-5B02AFEF2CF7")]
    [EntityType(EntityTypeCode.Specific)]
    [EntityBind("Alnotor.Warehouse.EnvironmentDescription")]
    public class EnvironmentDescription : IXmlSelfSerializable
    {
        public long Version { get; private set; }
        public DateTime LastUpdate { get; private set; }
        public string Id { get; private set; }
        public EnvironmentDescription(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // A version that is not numeric throws a FormatException. On the next line, the
            // unboxing cast throws if Convertion.Convert returns null or a value that is not a
            // DateTime.
            Version = Convert.ToInt64(formater.ReadAttribute(schema, "version", false));
            LastUpdate = (DateTime)Convertion.Convert(formater.ReadAttribute(schema, "lastUpdate", false), typeof(DateTime));
			Id = formater.ReadAttribute(schema, "id", false);
        }

        public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
        }
    }
}
