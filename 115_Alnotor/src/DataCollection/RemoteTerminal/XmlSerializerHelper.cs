using System;
using System.IO;
using System.Xml;

namespace Alnotor.DataCollection.RemoteTerminal
{
    /// <summary>
    /// Reads XML into a type with System.Xml.Serialization (ConnectorWrapper: the detail of a SOAP fault).
    /// </summary>
    public static class XmlSerializerHelper
    {
        /// <summary>
        /// False, with result left default, when the XML is empty, malformed or has another root than the type's.
        /// </summary>
        public static bool TryParseXml<T>(string xml, Type type, out T result)
        {
            result = default(T);
            if (string.IsNullOrEmpty(xml)) return false;
            try
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(type);
                using (XmlReader reader = new XmlTextReader(new StringReader(xml)) { XmlResolver = null })
                {
                    if (!serializer.CanDeserialize(reader)) return false;
                    result = (T)serializer.Deserialize(reader);
                    return true;
                }
            }
            catch (XmlException)
            {
                return false;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }
    }
}
